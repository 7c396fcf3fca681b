/*
 * Runs the title screen: Start plays the home BGM, stores the screen rect, starts a looping fade
 * on the start button text, resets the global user to a new UserModel, spawns the first clouds and
 * reports loading finished, while Update keeps adding clouds. The register button plays the
 * introduction story and then sends a guest-start request. The login button opens a dialog whose
 * send button sends a guest-login request. Both requests enable the shared CommonColider through
 * StartRequest and disable it through FinishRequest. Both succeed only when the server reports
 * success and NetworkManager holds a non-empty temporary token, which is saved before the scene
 * changes to Game.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SimpleJSON;
using TMPro;

public class IntroductionRoot : MonoBehaviour
{
	private const float CLOUD_FIELD_HEIGHT = 360f;

	[SerializeField]
	private SetCanvasBounds setCanvasBounds;

	[SerializeField]
	private Button startButton;

	[SerializeField]
	private TextMeshProUGUI startButtonText;

	[SerializeField]
	private GameObject cloudGroupObj;

	private LoginAccountDialog loginAccountDialog;

	private bool isReverseImage = false;

	protected float time = 0f;

	void Update()
	{
		time += Time.deltaTime;

		// Every 8 seconds a cloud is tried; the timer resets to 0 whether or not FarmUtil allows
		// one, and leftover frame time is dropped (8.02 becomes 0, not 0.02).
		if (8f <= time) {
			if (FarmUtil.IsCreateCloud ()) {
				FarmUtil.CreateCloudImage (false, CLOUD_FIELD_HEIGHT, cloudGroupObj.transform);
			}
			time = 0f;
		}
	}

	void Start()
	{
		Singleton<SoundManager>.I.PlayBGM (SoundManager.BGM.home);

		Singleton<GlobalGameData>.I.screenSize = setCanvasBounds.GetScreenRect ();

		StartStartButtonAnimation ();

		// Any earlier user in GlobalGameData is discarded here; a later login replaces this object
		// with the server's user.
		Singleton<GlobalGameData>.I.user = new UserModel ();

		// 雲の作成
		int cloudNum = FarmUtil.GetInitialCloudNum ();
		for (int i = 0; i < cloudNum; i++) {
			// The initial batch passes true while the periodic spawns in Update pass false.
			FarmUtil.CreateCloudImage (true, CLOUD_FIELD_HEIGHT, cloudGroupObj.transform);
		}

		Singleton<SceneManager>.I.FinishLoading(() => {});
	}

	private void StartStartButtonAnimation()
	{
		// Alpha is zeroed first so the text starts where the tween starts; the tween then ramps 0
		// to 1 over one second and restarts at 0, calling OnStartButtonTextAnimation by name on
		// this object, so renaming that method breaks the fade.
		startButtonText.SetAlpha(0);
		iTween.ValueTo(startButtonText.gameObject, iTween.Hash("from", 0f, "to", 1f,
			"time", 1.0f, 
			"loopType", "loop",
			"easetype", iTween.EaseType.linear,
			"onupdate", "OnStartButtonTextAnimation", "onupdatetarget",  gameObject));
	}

	private void OnStartButtonTextAnimation(float alpha)
	{
		startButtonText.SetAlpha(alpha);
	}

	private void ShowIntroductionStory()
	{
		CommonUIUtil.OpenStoryBaloonDialog(TutorialStoryTypeExtend.GetTutorialStoryScenes(TutorialStoryType.TYPE.INTRODUCTION), transform, () => {
			RequestGuestsStart ();
		});
	}

	private LoginAccountDialog CreateLoginAccountDialog()
	{
		LoginAccountDialog dialog = LoginAccountDialog.CreateObject (transform);
		dialog.Initialize ();
		dialog.OpenDialog ();

		// Assigning the field after OpenDialog is enough because the callback can only fire on a
		// later click.
		dialog.onClickSendButton = ((loginId, passcode) => {
			RequestGuestsLogin (loginId, passcode);
		});

		return dialog;
	}

	private void ForwardNextScene()
	{
		// The guest-start path saves status 10, while the login path saves 999 before changing
		// scene.
		UserPrefsManager.SaveTutorialStatus (10);
		CommonUIUtil.ChangeScene (GameDef.SCENE_NAME.Game);
	}

	public void StartRequest()
	{
		Singleton<CommonColider>.I.SetEnabled (true);
	}

	public void FinishRequest()
	{
		Singleton<CommonColider>.I.SetEnabled (false);
	}

	public void RequestGuestsStart()
	{
		GuestsStartApiModel apiModel = new GuestsStartApiModel ();

		apiModel.onStartRequest     = (StartRequest);
		apiModel.onFinishRequest    = ((GuestsStartApiModel ret) => {

			NetworkUtil.ErrorType errorType = NetworkUtil.CheckErrorCode(ret.error.errorCode);

			if (errorType == NetworkUtil.ErrorType.SUCCESS) {

				// A success code without a token is handled like an error and retried with the
				// same apiModel, so these callbacks run again.
				if (!string.IsNullOrEmpty(Singleton<NetworkManager>.I.m_TokenTemp)) {

					// トークン保存
					UserPrefsManager.SaveUserToken (Singleton<NetworkManager>.I.m_TokenTemp);

					ForwardNextScene ();

				} else {
					NetworkUtil.RetryForRequest (apiModel, ret.error.errorString, transform);
				}

			} else {

				NetworkUtil.RetryForRequest(apiModel, ret.error.errorString, transform);

			}

			// Runs after every branch, including after the scene change or a retry has been
			// started.
			FinishRequest();
		});

		string dummyData = "---";
		apiModel.Request (dummyData);
	}

	public void RequestGuestsLogin(string loginId, string passcode)
	{
		GuestsLoginApiModel apiModel = new GuestsLoginApiModel ();

		apiModel.onStartRequest     = (StartRequest);
		apiModel.onFinishRequest    = ((GuestsLoginApiModel ret) => {

			NetworkUtil.ErrorType errorType = NetworkUtil.CheckErrorCode(ret.error.errorCode);

			if (errorType == NetworkUtil.ErrorType.SUCCESS) {

				if (!string.IsNullOrEmpty(Singleton<NetworkManager>.I.m_TokenTemp)) {

					// トークン保存
					UserPrefsManager.SaveUserToken (Singleton<NetworkManager>.I.m_TokenTemp);

					// ユーザー情報を更新
					Singleton<GlobalGameData>.I.user = ret.content.user;

					// ログイン画面を閉じる
					loginAccountDialog.CloseDialog ();

					// ストーリーダイアログ
					List<StorySceneModel> storyScenes = StoryUtil.GetLoginStoryScenes ();

					CommonUIUtil.OpenStoryBaloonDialog (storyScenes, transform, () => {

						// ログイン時はチュートリアルをスキップ
						UserPrefsManager.SaveTutorialStatus(999);

						// ゲーム画面に
						CommonUIUtil.ChangeScene (GameDef.SCENE_NAME.Game);
					});

				} else {
					NetworkUtil.RetryForRequest (apiModel, ret.error.errorString, transform);
				}

			} else {

				// This error opens a plain dialog with no retry, and the login dialog is not
				// closed on this path.
				if (ret.error.ErrorCode == NetworkErrorCode.ErrorCode.UserChangeAccountInput) {
					CommonUIUtil.OpenCommonDialog (ret.error.errorString, transform, () => {});
				} else {
					NetworkUtil.RetryForRequest(apiModel, ret.error.errorString, transform);
				}

			}

			FinishRequest();
		});

		apiModel.Request (loginId, passcode);
	}

	public void OnClickRegisterButton()
	{
		ShowIntroductionStory ();
		// The story opens before the button hides.
		startButton.gameObject.SetActive (false);
	}

	public void OnClickLoginButton()
	{
		// Each click builds a new dialog and overwrites the field, so only the newest one is
		// closed on successful login.
		loginAccountDialog = CreateLoginAccountDialog ();
	}
}
