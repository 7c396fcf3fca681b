/*
 * Paged insect dictionary screen. Each page covers a range of nine insect ids, and a list item is
 * created for each model whose id falls in that range. Clicking an item opens a
 * DictionaryListItemDialog, whose link and story events are passed outward through this view's
 * callbacks. Initialize also shows the dictionary function tutorial the first time, once the main
 * tutorial is complete. Closing destroys the ad banner and then the view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;

public class DictionaryView : MonoBehaviour {

	#region field

	[SerializeField]
	private GameObject listItemContentObj;
	
	[SerializeField]
	private TextMeshProUGUI registeredNumText;
	
	[SerializeField]
	private TextMeshProUGUI pageText;
	
	[SerializeField]
	private Button leftArrowButton;
	
	[SerializeField]
	private Button rightArrowButton;
	
	[SerializeField]
	private AdMobBannerView adMobBannerView;
	
	private List<DictionaryListItem> dictionaryListItems = new List<DictionaryListItem>();
	private List<DictionaryInsectModel> dictionaryInsectModels;
	/// <summary>
	/// Pages are ranges of ids, not counts of models.
	/// </summary>
	private const int ITEM_NUM_PER_PAGE = 9;
	/// <summary>
	/// Counts from 1, and is set to 0 when there are no models.
	/// </summary>
	private int page = 1;
	private int registeredNum;
	private int maxInsectId;
	private int maxPage;
	private DictionaryListItemDialog dictionaryListItemDialog;
	
	#endregion

	public System.Action onClickCloseButton;
	public System.Action<string> onClickLink;
	public System.Action<DictionaryInsectStoryModel> onPlayStory;
	public System.Action<int> onFinishTutorial;

	public static DictionaryView CreateObject(Transform transform) {
		return ObjectUtil.CreateObjectFromPath<DictionaryView>(
			"Prefabs/Game/Dictionary/DictionaryView", transform);
	}

	public void Initialize(List<DictionaryInsectModel> dictionaryInsectModels, int registeredNum) {
		this.dictionaryInsectModels = dictionaryInsectModels;
		this.registeredNum = registeredNum;
		registeredNumText.text = string.Format("{0} {1}",
			DictionaryUtil.GetDictionaryRewardTypeString(GameDef.DICTIONARY_REWARD_TYPE.REGISTER),
			this.registeredNum);
		
		// Page 0 stands for an empty dictionary: no items are built and the pager reads "0/0".
		page = this.dictionaryInsectModels.Count == 0 ? 0 : 1;
		maxInsectId = GetMaxInsectId();
		maxPage = GetMaxPage();
		
		UpdateListItems();
		UpdatePager();
		
		// Finishing the balloon reports the dictionary tutorial id through onFinishTutorial.
		if (TutorialLogic.IsCompleteTutorial() && !TutorialLogic.IsFinishFunctionTutorial(GameDef.FUNCTION_TUTORIAL_ID.DICTIONARY)) {
			CommonUIUtil.OpenStoryBaloonDialog(FunctionTutorialStoryTypeExtend.GetTutorialStoryScenes(FunctionTutorialStoryType.TYPE.DICTIONARY_EXPLANATION),
				this.transform, delegate {
				if (onFinishTutorial != null) {
						onFinishTutorial((int)GameDef.FUNCTION_TUTORIAL_ID.DICTIONARY);
					}
				});
		}
	}
	
	private int GetMaxInsectId() {
		if (dictionaryInsectModels.Count == 0) {
			return 0;
		}
		// The last element's id is taken as the highest, so the list is expected to be in
		// ascending id order.
		DictionaryInsectModel model = dictionaryInsectModels[dictionaryInsectModels.Count - 1];
		return model.insect.id;
	}
	
	private int GetMaxPage() {
		// Rounds up. With maxInsectId 20, 20 / 9 = 2 with remainder 2, giving 3 pages.
		int maxPage = maxInsectId / ITEM_NUM_PER_PAGE;
		if (0 < maxInsectId % ITEM_NUM_PER_PAGE) {
			maxPage++;
		}
		return maxPage;
	}

	private void UpdateListItems() {
		ObjectUtil.DestroyObjectList(dictionaryListItems);
		if (0 < page) {
			CreateDictionaryListItems();
		}
	}

	private void CreateDictionaryListItems() {
		// With maxInsectId 20, page 2 covers ids 10 to 18 and page 3 covers 19 to 20, because
		// endId is capped at maxInsectId.
		int startId = (page - 1) * ITEM_NUM_PER_PAGE + 1;
		int endId = maxInsectId < startId + ITEM_NUM_PER_PAGE ? maxInsectId : startId + ITEM_NUM_PER_PAGE - 1;
		
		// Searches all models for each id. Ids with no model get no cell, so a page can hold fewer
		// than nine items.
		for (int id = startId; id <= endId; id++) {
			foreach (DictionaryInsectModel model in dictionaryInsectModels) {
				if (id == model.insect.id) {
					DictionaryListItem dictionaryListItem = CreateDictionaryListItem(model);
					dictionaryListItems.Add(dictionaryListItem);
					break;
				}
			}
		}
	}

	private DictionaryListItem CreateDictionaryListItem(DictionaryInsectModel dictionaryInsectModel) {
		DictionaryListItem dictionaryListItem = DictionaryListItem.CreateObject(listItemContentObj.transform);
		dictionaryListItem.Initialize(dictionaryInsectModel);
		// Each click opens a new dialog and overwrites the stored reference.
		dictionaryListItem.onClickBg = delegate (DictionaryInsectModel model) {
			dictionaryListItemDialog = CreateDictionaryListItemDialog(model);
		};
		return dictionaryListItem;
	}
	
	private DictionaryListItemDialog CreateDictionaryListItemDialog(
		DictionaryInsectModel dictionaryInsectModel
	) {
		DictionaryListItemDialog dialog = DictionaryListItemDialog.CreateObject(transform);
		dialog.Initialize(dictionaryInsectModel);
		dialog.OpenDialog();
		dialog.onClickLink = delegate (string link) {
			if (onClickLink != null) {
				onClickLink(link);
			}
		};
		dialog.onPlayStory = delegate (DictionaryInsectStoryModel model) {
			if (onPlayStory != null) {
				onPlayStory(model);
			}
		};
		dialog.onClickClose = delegate () {
			dictionaryListItemDialog = null;
		};
		return dialog;
	}
	
	private void UpdatePager() {
		// Hides both arrows first, so at page 0 with maxPage 0 both stay hidden.
		leftArrowButton.gameObject.SetActive(false);
		rightArrowButton.gameObject.SetActive(false);
		if (1 < page) {
			leftArrowButton.gameObject.SetActive(true);
		}
		if (page < maxPage) {
			rightArrowButton.gameObject.SetActive(true);
		}
		pageText.text = page.ToString() + "/" + maxPage;
	}
	
	/// <summary>
	/// Has no bounds check of its own. It depends on UpdatePager hiding the arrow at the first
	/// page.
	/// </summary>
	private void PrevPage() {
		page--;
		UpdateListItems();
		UpdatePager();
	}
	
	/// <summary>
	/// Has no bounds check of its own. It depends on UpdatePager hiding the arrow at the last page.
	/// </summary>
	private void NextPage() {
		page++;
		UpdateListItems();
		UpdatePager();
	}
	
	#region on button

	public void OnClickLeftArrowButton() {
		PrevPage();
	}
	
	public void OnClickRightArrowButton() {
		NextPage();
	}
	
	public void OnClickCloseButton() {
		// The banner is destroyed before the callback runs and before the view itself is
		// destroyed.
		adMobBannerView.DestroyBanner();
		
		if (onClickCloseButton != null) {
			onClickCloseButton();
		}
		
		Destroy(gameObject);
	}
	
	public void DestroyAdBanner() {
		adMobBannerView.DestroyBanner();	
	}
	
	#endregion
}
