/*
 * Builds one cell of the insect dictionary grid from a DictionaryInsectModel. If the insect has
 * been bred at least once, the cell shows the image of the highest growth stage reached, a row of
 * growth-stage icons, the type icon and the name, and the background button is clickable.
 * Otherwise it shows a placeholder name with the button disabled. Initialize must follow
 * CreateObject; it picks currentInsectGrowthModel, which UpdateInsectImage then renders. A
 * background click hands the model to the creator through onClickBg.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using TMPro;

public class DictionaryListItem : MonoBehaviour {

	#region field

	[SerializeField]
	private Button bgButton;
	
	[SerializeField]
	private Image insectTypeImage;
	
	[SerializeField]
	private TextMeshProUGUI insectNameText;
	
	[SerializeField]
	private GameObject insectImageObj;

	[SerializeField]
	private GameObject insectGrowthContentObj;
	
	/// <summary>
	/// Width passed when building the cell's insect image; the detail dialog uses 300 for the same
	/// call.
	/// </summary>
	private const float INSECT_IMAGE_WIDTH = 160f;
	private InsectImage insectImage;
	private List<InsectGrowthView> insectGrowthViews = new List<InsectGrowthView>();

	public DictionaryInsectModel dictionaryInsectModel;
	public InsectGrowthModel currentInsectGrowthModel;
	
	/// <summary>
	/// Random offset of 0 to 3 set in Initialize.
	/// </summary>
	private float initialTime;
	private float time;
	
	#endregion

	/// <summary>
	/// Set by the creator; when it is null, background clicks are ignored.
	/// </summary>
	public System.Action<DictionaryInsectModel> onClickBg;

	public void Update() {
	}

	public static DictionaryListItem CreateObject(Transform transform) {
		return ObjectUtil.CreateObjectFromPath<DictionaryListItem>(
			"Prefabs/Game/Dictionary/DictionaryListItem", transform);
	}

	public void Initialize(DictionaryInsectModel dictionaryInsectModel) {
		this.dictionaryInsectModel = dictionaryInsectModel;
		initialTime = UnityEngine.Random.Range(0f, 3f);

		// A breedCount of zero is the undiscovered state, and no insect image or stage icons are
		// built for it.
		if (0 < this.dictionaryInsectModel.breedCount) {
			// Starts from the first growth entry and switches to the entry whose growth equals
			// maxGrowth. If none matches, the first entry stays. An empty insectGrowths list
			// throws here.
			currentInsectGrowthModel = this.dictionaryInsectModel.insectGrowths[0];
			foreach (InsectGrowthModel model in this.dictionaryInsectModel.insectGrowths) {
				if (model.growth == this.dictionaryInsectModel.maxGrowth) {
					currentInsectGrowthModel = model;
					break;
				}
			}
			// Must run before the SetActive call below, because it is what assigns insectImage.
			UpdateInsectImage();
			CreateInsectGrowthViews();
			insectImage.gameObject.SetActive(true);
			bgButton.interactable = true;
			insectTypeImage.gameObject.SetActive(true);
			insectTypeImage.sprite = InsectUtil.GetInsectTypeSprite(this.dictionaryInsectModel.insect.insectType);
			insectNameText.text = this.dictionaryInsectModel.insect.name;
		} else {
			bgButton.interactable = false;
			insectTypeImage.gameObject.SetActive(false);
			insectNameText.text = "？？？";
		}
	}

	private void UpdateInsectImage() {
		// Destroys any earlier image so repeated calls replace it instead of stacking copies.
		if (insectImage != null) {
			Destroy(insectImage.gameObject);
			insectImage = null;
		}
		insectImage = InsectUtil.CreateInsectImageFromInsectGrowthModel(
			currentInsectGrowthModel, INSECT_IMAGE_WIDTH, Vector2.zero, insectImageObj.transform);
		// The vertical offset is 5 plus the image's own adjustment, so an adjustment of -10 places
		// the container at y = -5.
		insectImageObj.transform.localPosition = new Vector2(
			0f,
			5f + insectImage.GetDictionaryAdjustOffsetY());
	}

	private void UpdateInsectGrowthViews() {
		foreach (InsectGrowthView view in insectGrowthViews) {
			int typeId = InsectGrowthTypeExtend.GetTypeId(view.insectGrowthType);
			// A stage counts as got when its type id is at or below maxGrowth. For example, with
			// maxGrowth 2, ids 1 and 2 are got and id 3 is not.
			bool isGot = typeId <= dictionaryInsectModel.maxGrowth;
			view.SetGot(isGot);
			// Stage icons in a list cell are never enabled or selected.
			view.SetEnabled(false);
			view.SetSelected(false);
		}
	}

	private void CreateInsectGrowthViews() {
		// Clears old views first, then creates one view per growth entry in model order.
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
		view.Initialize(insectGrowthType, 0.9f);
		// Clicking a stage icon inside a list cell has no effect.
		view.onClickBg = delegate (InsectGrowthType.TYPE type) {
		};
		return view;
	}

	#region override Button

	/// <summary>
	/// Passes this item's model to onClickBg, and skips the call when no callback is set.
	/// </summary>
	public void OnClickBgButton() {
		if (onClickBg != null) {
			onClickBg(dictionaryInsectModel);
		}
	}

	#endregion

}
