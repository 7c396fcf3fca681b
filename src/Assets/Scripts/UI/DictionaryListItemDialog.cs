/*
 * Detail dialog for one dictionary insect. It fills in the name, type, breed count, description
 * and the link and story buttons, then shows the first growth stage's image above a row of stage
 * icons. currentInsectGrowthModel is the state shared by the image and the icons: clicking an icon
 * sets it, then the image and the icon states are rebuilt from it. Update animates the standing
 * pose every frame from a random start offset plus accumulated time. Link and story events leave
 * through onClickLink and onPlayStory.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using TMPro;
using UnityEngine.UI;

public class DictionaryListItemDialog : Dialog {

	#region field

	[SerializeField]
	private TextMeshProUGUI titleText;
	
	[SerializeField]
	private Image insectTypeImage;
	
	[SerializeField]
	private TextMeshProUGUI insectTypeText;
	
	[SerializeField]
	private TextMeshProUGUI breedCountText;
	
	[SerializeField]
	private TextMeshProUGUI descriptionText;
	
	[SerializeField]
	private GameObject insectImageObj;

	[SerializeField]
	private GameObject insectGrowthContentObj;

	[SerializeField]
	private Button storyButton;
	
	[SerializeField]
	private Button linkButton;
	
	/// <summary>
	/// Larger than the 160 used for list cells.
	/// </summary>
	private const float INSECT_IMAGE_WIDTH = 300f;
	private InsectImage insectImage;
	private List<InsectGrowthView> insectGrowthViews = new List<InsectGrowthView>();

	public DictionaryInsectModel dictionaryInsectModel;
	public InsectGrowthModel currentInsectGrowthModel;
	
	/// <summary>
	/// Holds the open story list, and is cleared by that list's close callback.
	/// </summary>
	private DictionaryInsectStoryListDialog dictionaryInsectStoryListDialog;
	
	/// <summary>
	/// Added to the accumulated time so that the standing animation begins at a random point in its
	/// cycle.
	/// </summary>
	private float initialTime;
	private float time;
	
	#endregion

	public System.Action<string> onClickLink;
	public System.Action<DictionaryInsectStoryModel> onPlayStory;

	public void Update() {
		// Nothing is animated until Initialize has built the image.
		if (insectImage == null) {
			return;
		}
		
		time += Time.deltaTime;
		// With initialTime 1.2 and 0.5 seconds accumulated, the animation is evaluated at 1.7.
		insectImage.UpdateStandingAnimation(initialTime + time);
	}

	public static DictionaryListItemDialog CreateObject(Transform transform) {
		return ObjectUtil.CreateObjectFromPath<DictionaryListItemDialog>(
			"Prefabs/Game/Dictionary/DictionaryListItemDialog", transform);
	}

	public void Initialize(DictionaryInsectModel dictionaryInsectModel) {
		this.dictionaryInsectModel = dictionaryInsectModel;
		initialTime = UnityEngine.Random.Range(0f, 3f);

		titleText.text = this.dictionaryInsectModel.insect.name;
		insectTypeImage.sprite = InsectUtil.GetInsectTypeSprite(this.dictionaryInsectModel.insect.insectType);
		
		InsectType.TYPE insectType = InsectType.GetType(this.dictionaryInsectModel.insect.insectType);
		insectTypeText.text = InsectTypeExtend.GetName(insectType);
		breedCountText.text = this.dictionaryInsectModel.breedCount.ToString();

		// The link button needs both a non-empty link and the imago stage reached. Otherwise it
		// stays hidden.
		bool isValidLink = !string.IsNullOrEmpty(this.dictionaryInsectModel.insect.link);
		// The full description is shown only when maxGrowth equals the IMAGO type id; below that,
		// a fixed message takes its place.
		if (this.dictionaryInsectModel.maxGrowth == InsectGrowthTypeExtend.GetTypeId(InsectGrowthType.TYPE.IMAGO)) {
			descriptionText.text = this.dictionaryInsectModel.insect.description;
			linkButton.gameObject.SetActive(isValidLink);
		} else {
			descriptionText.text = "成虫まで育てると虫の説明を見ることができるよ！";
			linkButton.gameObject.SetActive(false);
		}
		
		// The story button appears only when at least one story exists.
		bool isExistStory = 0 < this.dictionaryInsectModel.insectStories.Count;
		storyButton.gameObject.SetActive(isExistStory);
		
		// Always opens on the first growth entry, whatever maxGrowth is, so insectGrowths must not
		// be empty.
		currentInsectGrowthModel = this.dictionaryInsectModel.insectGrowths[0];
		UpdateInsectImage();
		CreateInsectGrowthViews();
	}

	private void UpdateInsectImage() {
		if (insectImage != null) {
			Destroy(insectImage.gameObject);
			insectImage = null;
		}
		insectImage = InsectUtil.CreateInsectImageFromInsectGrowthModel(
			currentInsectGrowthModel, INSECT_IMAGE_WIDTH, Vector2.zero, insectImageObj.transform);
		// Uses only the image's adjustment, without the extra 5 that list cells add.
		insectImageObj.transform.localPosition = new Vector2(
			0f,
			insectImage.GetDictionaryAdjustOffsetY());
	}

	private void UpdateInsectGrowthViews() {
		foreach (InsectGrowthView view in insectGrowthViews) {
			int typeId = InsectGrowthTypeExtend.GetTypeId(view.insectGrowthType);
			bool isGot = typeId <= dictionaryInsectModel.maxGrowth;
			view.SetGot(isGot);
			// A stage is clickable only when it is got and is not the one shown; the shown stage
			// is marked selected. For example, with maxGrowth 2 and growth 1 shown, stage 1 is
			// selected, stage 2 is clickable and stage 3 is disabled.
			bool isEnabled = currentInsectGrowthModel.growth != typeId && isGot;
			bool isSelected = currentInsectGrowthModel.growth == typeId;
			view.SetEnabled(isEnabled);
			view.SetSelected(isSelected);
		}
	}

	private void CreateInsectGrowthViews() {
		ObjectUtil.DestroyObjectList(insectGrowthViews);
		foreach (InsectGrowthModel model in dictionaryInsectModel.insectGrowths) {
			InsectGrowthType.TYPE growthType = InsectGrowthType.GetType(model.growth);
			InsectGrowthView view = CreateInsectGrowthView(growthType);
			insectGrowthViews.Add(view);
		}
		UpdateInsectGrowthViews();
	}

	private InsectGrowthView CreateInsectGrowthView(InsectGrowthType.TYPE insectGrowthType) {
		InsectGrowthView view = InsectGrowthView.CreateObject(insectGrowthContentObj.transform);
		// Passes 1f here, where list cells pass 0.9f.
		view.Initialize(insectGrowthType, 1f);
		view.onClickBg = delegate (InsectGrowthType.TYPE type) {
			// Finds the growth entry matching the clicked stage's type id. If none matches, the
			// current entry stays and the image is rebuilt from it unchanged.
			foreach (InsectGrowthModel model in dictionaryInsectModel.insectGrowths) {
				if (model.growth == InsectGrowthTypeExtend.GetTypeId(type)) {
					currentInsectGrowthModel = model;
					break;
				}
			}
			// The image comes first and then the icon states; both read the
			// currentInsectGrowthModel that was just chosen.
			UpdateInsectImage();
			UpdateInsectGrowthViews();
		};
		return view;
	}
	
	public DictionaryInsectStoryListDialog CreateDictionaryInsectStoryListDialog(
		DictionaryInsectModel dictionaryInsectModel
	) {
		// Parented under this dialog's transform; story playback is passed on through this
		// dialog's onPlayStory.
		DictionaryInsectStoryListDialog dialog = DictionaryInsectStoryListDialog.CreateObject(transform);
		dialog.Initialize(dictionaryInsectModel);
		dialog.onPlayStory = delegate (DictionaryInsectStoryModel model) {
			if (onPlayStory != null) {
				onPlayStory(model);
			}
		};
		// Clears the stored reference once the story list closes.
		dialog.onClickClose = delegate () {
			dictionaryInsectStoryListDialog = null;
		};
		return dialog;
	}
	
	
	#region on button

	/// <summary>
	/// Opens the dictionary help page in a web view under this dialog, with null as the last
	/// argument.
	/// </summary>
	public void OnClickHelpButton() {
		CommonUIUtil.OpenWebviewDialog(
			WebViewPathTypeExtend.GetUrl(WebViewPathType.TYPE.HELPS_DICTIONARY), transform, null);
	}
	
	public void OnClickStoryButton() {
		// Every click creates a new story list and overwrites the stored reference.
		dictionaryInsectStoryListDialog = CreateDictionaryInsectStoryListDialog(dictionaryInsectModel);
	}
	
	public void OnClickLinkButton() {
		if (onClickLink != null) {
			onClickLink(dictionaryInsectModel.insect.link);
		}
	}
	
	public void OnClickCloseButton() {
		CloseDialog();
	}
	
	#endregion

}
