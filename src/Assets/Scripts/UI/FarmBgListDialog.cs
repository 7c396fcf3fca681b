/*
 * Lists the farm backgrounds, one FarmBgListItem per model. An item is unlocked when
 * registeredCount reaches its needNum, and marked as set when its id matches the player's current
 * farm background. Change requests from items are passed on through onChangeFarmBg; the dialog
 * does not rebuild its items afterwards. Initialize schedules the farm background tutorial balloon
 * 0.5 later, and it appears only if the main tutorial is complete and this one is unfinished.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FarmBgListDialog : Dialog {

	#region field
	
	[SerializeField]
	private GameObject contentObj;
	
	private List<FarmBgListItem> farmBgListItems = new List<FarmBgListItem>();
	private int registeredCount;
	private List<FarmBgModel> farmBgModels;
	
	#endregion

	public Action<FarmBgModel> onChangeFarmBg;
	public System.Action<int> onFinishTutorial;
	
	public static FarmBgListDialog CreateObject(Transform transform) {
		return ObjectUtil.CreateObjectFromPath<FarmBgListDialog>(
			"Prefabs/Game/Farm/FarmBgListDialog", transform);
	}
	
	public void Initialize(int registeredCount, List<FarmBgModel> farmBgModels) {
		this.registeredCount = registeredCount;
		this.farmBgModels = farmBgModels;
		CreateFarmBgListItems();
		
		// Schedules ShowTutorial with a 0.5 delay instead of calling it at once.
		CommonUIUtil.InvokeAction(this, ShowTutorial, 0.5f);
	}
	
	private void ShowTutorial() {
		if (TutorialLogic.IsCompleteTutorial() && !TutorialLogic.IsFinishFunctionTutorial(GameDef.FUNCTION_TUTORIAL_ID.FARM_BG)) {
			CommonUIUtil.OpenStoryBaloonDialog(FunctionTutorialStoryTypeExtend.GetTutorialStoryScenes(FunctionTutorialStoryType.TYPE.FARM_BG_EXPLANATION),
				this.transform, delegate {
				if (onFinishTutorial != null) {
						onFinishTutorial((int)GameDef.FUNCTION_TUTORIAL_ID.FARM_BG);
					}
				});
		}
	}

	private void CreateFarmBgListItems() {
		ObjectUtil.DestroyObjectList(farmBgListItems);

		RectTransform rectTransform = contentObj.GetComponent<RectTransform>();
		// Resets the scroll content to y = -600 before the items are rebuilt.
		rectTransform.localPosition = new Vector3(0f, -600f, 0f);
		
		foreach (FarmBgModel farmBgModel in farmBgModels) {
			// For example, needNum 10 with registeredCount 9 leaves the background locked, while
			// registeredCount 10 unlocks it.
			bool isRelease = farmBgModel.needNum <= registeredCount;
			// Reads the current background from GameDataManager, so isSet reflects the state at
			// build time.
			bool isSet = Singleton<GameDataManager>.I.userFarmStatusModel.farmBg.id == farmBgModel.id;
			FarmBgListItem farmBgListItem = CreateFarmBgListItem(farmBgModel, isRelease, isSet);
			farmBgListItems.Add(farmBgListItem);
		}
	}
	
	private FarmBgListItem CreateFarmBgListItem(FarmBgModel farmBgModel, bool isRelease, bool isSet) {
		FarmBgListItem farmBgListItem = FarmBgListItem.CreateObject(contentObj.transform);
		farmBgListItem.Initialize(farmBgModel, isRelease, isSet);
		farmBgListItem.onChange = delegate (FarmBgModel model) {
			if (onChangeFarmBg != null) {
				onChangeFarmBg(model);
			}
		};
		return farmBgListItem;
	}

	
	#region on button
	
	public void OnClickCloseButton() {
		CloseDialog();
	}

	#endregion
}
