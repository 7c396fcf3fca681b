/*
 * Tracks tutorial progress two ways: the main tutorial as one step number kept in user prefs, and
 * per-function flags in GlobalGameData's list. The main step moves only forward and counts as
 * complete only at 999. A function tutorial counts as finished when its entry exists with status
 * 1; UpdateFunctionTutorialStatus creates the entry when absent.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialLogic
{
	// チュートリアルの進行状況(サーバーのtutorialStepと一致させる)
	public enum TUTORIAL_STATUS
	{
		TEMP_REGISTER_FINISHED = 10,	// 仮登録完了
		FIRST_INSECT_RELEASED = 30,		// 初めての虫の解放完了
		FIRST_INSECT_BREEDED = 40,		// 初めての虫の育成開始
		FIRST_SHOP_FINISHED = 60,		// 初めてのショップ購入完了
		FIRST_FEED_FINISHED = 70,		// 初めてのえさセット完了
	}

	// チュートリアル完了
	const int TUTORIAL_COMPLETE = 999;

	// 機能チュートリアル完了
	const int FUNCTION_TUTORIAL_FINISHED = 1;

	public static bool IsCompleteTutorial()
	{
		return UserPrefsManager.GetTutorialStatus () == TUTORIAL_COMPLETE;
	}

	// チュートリアルは進む方向にのみ更新する
	public static void UpdateTutorialStatus(TUTORIAL_STATUS status)
	{
		// Saved 40 and an update to 30 is ignored; an update to 60 is saved.
		if ((int)status > UserPrefsManager.GetTutorialStatus ()) {
			UserPrefsManager.SaveTutorialStatus ((int)status);
		}
	}

	public static bool IsFinishFunctionTutorial(GameDef.FUNCTION_TUTORIAL_ID id)
	{
		// The first entry with that id decides; with none the function counts as unfinished.
		foreach (UserFunctionTutorialStatusModel model in Singleton<GlobalGameData>.I.userFunctionTutorialStatuses) {
			if (model.functionId == (int)id) {
				return model.status == FUNCTION_TUTORIAL_FINISHED;
			}
		}
		return false;
	}

	public static void UpdateFunctionTutorialStatus(int functionId)
	{
		List<UserFunctionTutorialStatusModel> statuses = Singleton<GlobalGameData>.I.userFunctionTutorialStatuses;
		// Nothing here saves or sends the change; it only edits the list GlobalGameData holds.
		UserFunctionTutorialStatusModel model = statuses.Find (m => m.functionId == functionId);
		if (model == null) {
			model = new UserFunctionTutorialStatusModel ();
			model.functionId = functionId;
			statuses.Add (model);
		}
		model.status = FUNCTION_TUTORIAL_FINISHED;
	}
}
