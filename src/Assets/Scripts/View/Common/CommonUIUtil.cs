/*
 * Static helpers that build the shared dialogs and widgets from their prefabs under a given parent
 * transform. Each dialog opener creates the object and copies a callback onto it only when one is
 * passed, so a null argument leaves the field as it was. It then fills in the content, starts the
 * opening animation and returns the dialog to the caller.
 */
using UnityEngine;
using mProjectEnums;
using SimpleUI;
using System;
using System.Collections.Generic;

public class CommonUIUtil {
	public const float SCREEN_WIDTH = 640f;

	/// <summary>
	/// Finds the SceneManager component on the CommonObjects/SceneManager object, which must exist
	/// in the hierarchy. It loads the scene named by the enum member's name, so member names have
	/// to match scene names.
	/// </summary>
	public static void ChangeScene (GameDef.SCENE_NAME sceneName) {
		SceneManager gameSceneManager = GameObject.Find( "CommonObjects/SceneManager" ).GetComponent<SceneManager>();
		gameSceneManager.LoadScene (sceneName.ToString());
	}

	public static CommonDialog OpenCommonDialog (string message,  Transform transform, Action onComplete = null) {
		CommonDialog messageDialog = CommonDialog.CreateObject (transform);
		if (onComplete != null) {
			messageDialog.onClickOk = onComplete;
		}
		messageDialog.Initialize (message);
		messageDialog.OpenDialog ();

		return messageDialog;
	}

	public static ConfirmDialog OpenConfirmDialog (string message,  Transform transform, Action onClickYes = null, Action onClickNo = null) {
		ConfirmDialog confirmDialog = ConfirmDialog.CreateObject (transform);

		if (onClickYes != null) {
			confirmDialog.onClickYes = onClickYes;
		}

		if (onClickNo != null) {
			confirmDialog.onClickNo = onClickNo;
		}

		confirmDialog.Initialize (message);
		confirmDialog.OpenDialog ();

		return confirmDialog;
	}

	/// <summary>
	/// Uses ShowReward for its own pop-in animation instead of OpenDialog.
	/// </summary>
	public static GetRewardDialog OpenGetRewardDialogWithReward (RewardModel rewardModel, Transform transform, Action onComplete = null) {
		GetRewardDialog getRewardDialog = GetRewardDialog.CreateObject (transform);
		if (onComplete != null) {
			getRewardDialog.onClickOk = onComplete;
		}

		getRewardDialog.InitializeWithReward (rewardModel);
		getRewardDialog.ShowReward ();

		return getRewardDialog;
	}

	public static StoryBaloonDialog OpenStoryBaloonDialog (List<StorySceneModel> storyScenes,  Transform transform, Action onComplete = null) {
		StoryBaloonDialog storyBaloonDialog = StoryBaloonDialog.CreateObject (transform);

		if (onComplete != null) {
			storyBaloonDialog.onFinishedStory = onComplete;
		}

		storyBaloonDialog.Initialize (storyScenes);
		storyBaloonDialog.OpenDialog ();

		return storyBaloonDialog;
	}

	public static StoryBaloonDialog OpenStoryBaloonDialogForClearColider (List<StorySceneModel> storyScenes,  Transform transform, Action onComplete = null) {
		StoryBaloonDialog storyBaloonDialog = StoryBaloonDialog.CreateObject (transform);

		if (onComplete != null) {
			storyBaloonDialog.onFinishedStory = onComplete;
		}

		storyBaloonDialog.InitializeForClearColider (storyScenes);
		storyBaloonDialog.OpenDialog ();

		return storyBaloonDialog;
	}

	public static WebViewDialog OpenWebviewDialog(string url, Transform transform, Action onComplete = null) {
		// Delegates with an empty parameter dictionary, so only the default query parameters are
		// added.
		return OpenWebviewDialog (url, transform, new Dictionary<string, string> (), onComplete);
	}
		
	public static WebViewDialog OpenWebviewDialog(string url, Transform transform, Dictionary<string, string> paramList, Action onComplete = null) {
		WebViewDialog webviewDialog = WebViewDialog.CreateObject (transform);
		webviewDialog.Initialize (url, paramList);
		webviewDialog.OpenDialog ();

		// The close callback is attached after OpenDialog has already been called.
		if (onComplete != null) {
			webviewDialog.onClickClose = onComplete;
		}

		return webviewDialog;
	}

	public static GuideArrowImage CreateGuideArrowImage(Transform transform) {
		GuideArrowImage guideArrowImage = GuideArrowImage.CreateObject (transform);
		guideArrowImage.Initialize ();
		guideArrowImage.StartAnimation ();

		return guideArrowImage;
	}

	/// <summary>
	/// Unity's Invoke calls by method name only, so action must be a method declared on
	/// monoBehaviour itself. The delegate's target is not used, and the call happens after time
	/// seconds.
	/// </summary>
	public static void InvokeAction(MonoBehaviour monoBehaviour, Action action, float time) {
		monoBehaviour.Invoke (action.Method.Name, time);
	}
}
