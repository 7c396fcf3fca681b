/*
 * Shows the outcome of an insect event for one farm insect, with `alive` deciding every branch.
 * Initialize stores the outcome, builds the insect image, hides the parts and after one second
 * starts the success or failure text. Both branches then reveal the insect, open the dialog body,
 * and a second later enable OK and offer any heart reward. A surviving insect walks in Update and
 * may be followed by an ad, gated by a percentage roll. A dead insect and its angel rise and fade
 * while a death tutorial may play. OK raises onOk and closes the dialog, after a hint message in
 * the death case.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Advertisements;

/// <summary>
/// 虫イベント結果ダイアログ
/// </summary>
public class InsectEventResultDialog : Dialog {
  //=========================================================================
  // Const
  //=========================================================================
  /// <summary>
  /// 虫イラストの幅
  /// </summary>
  public const float INSECT_IMAGE_WIDTH = 240;

  //=========================================================================
  // Field
  //=========================================================================
  //------------------------------------
  // SerializedField
  //------------------------------------
  /// <summary>
  /// 成功テキスト
  /// </summary>
  [SerializeField]
  private TextMeshProUGUI successText = null;

  /// <summary>
  /// 失敗テキスト
  /// </summary>
  [SerializeField]
  private TextMeshProUGUI failedText = null;

  /// <summary>
  /// メッセージテキスト
  /// </summary>
  [SerializeField]
  private TextMeshProUGUI messageText = null;

  /// <summary>
  /// 虫イメージグループオブジェクト
  /// </summary>
  [SerializeField]
  private GameObject insectImageGroupObj = null;

  /// <summary>
  /// エフェクトイメージ
  /// </summary>
  [SerializeField]
  private Image effectImage = null;

  /// <summary>
  /// 天使イメージ
  /// </summary>
  [SerializeField]
  private Image angelImage = null;  

  /// <summary>
  /// OKボタン
  /// </summary>
  [SerializeField]
  private Button okButton = null;

  //------------------------------------
  // Private
  //------------------------------------
  /// <summary>
  /// 虫画像
  /// </summary>
  private InsectImage insectImage = null;

  /// <summary>
  /// イベントモデル
  /// </summary>
  private InsectEventModel insectEventModel = null;

  /// <summary>
  /// 虫の成長モデル
  /// </summary>
  private UserFarmInsectModel userFarmInsectModel;

  /// <summary>
  /// 生存フラグ
  /// </summary>
  private bool alive;

  /// <summary>
  /// ハート報酬
  /// </summary>
  private RewardModel addHeartReward;

  /// <summary>
  /// 虫イベントタイプ
  /// </summary>
  private InsectEventType.TYPE insectEventType;

  /// <summary>
  /// 時間
  /// </summary>
  private float time = 0;

  /// <summary>
  /// 広告表示フラグ
  /// </summary>
  private bool isShowAd;

  //------------------------------------
  // Public
  //------------------------------------
  public Action onOk;

  /// <summary>
  /// Receives the INSECT_DEAD function tutorial id, and only after the death explanation balloons
  /// are closed.
  /// </summary>
  public Action<int> onFinishTutorial;

  /// <summary>
  /// The same placement id is used for both the readiness check and the show call.
  /// </summary>
  private const string PLACEMENT_ID = "video";

  //=========================================================================
  // Method
  //=========================================================================
  public static InsectEventResultDialog CreateObject(Transform transform)
  {
    // Instantiates the result dialog prefab from its resource path under the given parent.
    return ObjectUtil.CreateObjectFromPath<InsectEventResultDialog>("Prefabs/Game/Insect/InsectEventResultDialog", transform);
  }

  // Update
  public void Update()
  {
    // The insect walks only while its group is visible and it survived, so a dead insect stays
    // still while it fades.
    if (!insectImageGroupObj.activeSelf || !alive)
    {
      return;
    }

    time += Time.deltaTime;
    // The walking animation receives the total elapsed time, not the per-frame delta.
    insectImage.UpdateWalkingAnimation(time);
  }

  /// <summary>
  /// 初期化
  /// </summary>
  public void Initialize(UserFarmInsectModel userFarmInsectModel, InsectEventModel insectEventModel, bool alive, RewardModel addHeartReward)
  {
    //----------------------------
    // 生存判定
    //----------------------------
    this.userFarmInsectModel = userFarmInsectModel;
    this.insectEventModel = insectEventModel;
    this.alive = alive;
    this.addHeartReward = addHeartReward;
    // The type is resolved once and then chooses the message, failure and hint texts.
    insectEventType = InsectEventType.GetType(insectEventModel.type);

    //----------------------------
    // 虫イメージ作成
    //----------------------------
    // スケール値
    insectImage = InsectUtil.CreateAndAdjustInsectImage(this.userFarmInsectModel.insectGrowth, insectImageGroupObj, INSECT_IMAGE_WIDTH, InsectUtil.GetUserFarmInsectScale(this.userFarmInsectModel), 50);
    // The image starts fully opaque white, and the death fade later reduces only its alpha from
    // this color.
    insectImage.UpdateColor(Color.white);

    //----------------------------
    // ダイアログ背景非表示
    //----------------------------
    dialogBgObj.transform.localScale = new Vector2(0, 0);

    //----------------------------
    // 非アクティブ
    //----------------------------
    insectImageGroupObj.SetActive(false);
    // The result texts, effect, angel and OK button start hidden and are revealed by the success
    // or failure branch.
    successText.gameObject.SetActive(false);
    failedText.gameObject.SetActive(false);
    effectImage.gameObject.SetActive(false);
    angelImage.gameObject.SetActive(false);
    okButton.gameObject.SetActive(false);

    //----------------------------
    // テキスト表示
    //----------------------------
    if (this.alive)
    {
      // The success message is built from the event type and includes the insect's name.
      messageText.text = insectEventType.GetSuccessMessageText(this.userFarmInsectModel.insectGrowth.insect.name);

      // 成功テキスト表示
      CommonUIUtil.InvokeAction(this, StartSuccessTextAnimation, 1);
    }
    else
    {
      // On failure both the headline and the message come from the event type, and the message
      // includes the insect's name.
      failedText.text = insectEventType.GetFailedText();
      messageText.text = insectEventType.GetFailedMessageText(this.userFarmInsectModel.insectGrowth.insect.name);

      // 失敗テキスト表示
      CommonUIUtil.InvokeAction(this, StartFailedTextAnimation, 1);
    }

	// 広告処理
	isShowAd = IsShowAd();
	// The ad decision is made once, here. The SDK is initialized only when an ad is planned, and
	// readiness is checked later in SetActiveOkButton.
	if(isShowAd){
		InitializeUnityAds();
	}
  }

  // 成功テキストアニメーション開始
  public void StartSuccessTextAnimation()
  {
    successText.gameObject.SetActive(true);
    successText.transform.localScale = new Vector2(0, 0);

    // 音楽関連
    Singleton<SoundManager>.I.PlaySE(SoundManager.SE.user_levelup);

    // The success text pops in over 0.3 seconds with a bounce, and its completion resumes the home
    // BGM.
    iTween.ScaleTo(successText.gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutBounce, "oncomplete", "OnCompleteSuccessTextAnimation", "oncompletetarget", gameObject));
  }

  // 成功テキストアニメーション終了時
  public void OnCompleteSuccessTextAnimation()
  {
    // 音楽関連
    Singleton<SoundManager>.I.PlayBGM(SoundManager.BGM.home);

    // The rotating effect and the insect appear together at the end of the success text animation.
    AnimationUtil.StartLoopRotateAnimation(effectImage.gameObject);

    insectImageGroupObj.SetActive(true);

    CommonUIUtil.InvokeAction(this, OpenContentDialog, 1);
  }

  // 失敗テキストアニメーション開始
  public void StartFailedTextAnimation()
  {
    failedText.gameObject.SetActive(true);

    // The failure branch has no tween and calls its completion directly, so the insect and the
    // angel appear at once.
    OnCompleteFailedTextAnimation();
  }

  // 失敗テキストアニメーション終了時
  public void OnCompleteFailedTextAnimation()
  {
    insectImageGroupObj.SetActive(true);
    angelImage.gameObject.SetActive(true);

    // Both branches converge here: the dialog body opens one second after the insect appears.
    CommonUIUtil.InvokeAction(this, OpenContentDialog, 1);
  }

  // ダイアログを開く
  private void OpenContentDialog()
  {
    OpenDialog();
    // The OK button and the reward appear one second after the dialog body opens.
    CommonUIUtil.InvokeAction(this, SetActiveOkButton, 1);
  }

  // OKボタンを有効化
  private void SetActiveOkButton()
  {
    // ハート報酬
    if (ItemUtil.IsExistReward(addHeartReward))
    {
      // The reward dialog opens on top with an empty callback, so the OK button below is enabled
      // straight away.
      CommonUIUtil.OpenGetRewardDialogWithReward(addHeartReward, transform, () =>
      {
      });
    }

    okButton.gameObject.SetActive(true);

    // 生存成功
    if (alive)
    {
      // 広告処理(スポンサー広告)
			if(isShowAd && IsReadyUnityAds()){
      	// isClickLink is set before the delayed ad. The ad is shown half a second later, and only
      	// when the roll passed and the placement is ready.
      	Singleton<GameDataManager>.I.isClickLink = true;
				CommonUIUtil.InvokeAction(this,ShowUnityAd, 0.5f);
      }
    }
    else
    {
      // 虫イメージがフェードアウトする
      StartInsectFadeOutAnimation();

      // チュートリアル表示
      ShowDeadTutorial();
    }
  }

  // 虫フェードアウトアニメーション開始
  private void StartInsectFadeOutAnimation()
  {
    // Color and alpha are reset to fully opaque before the fade tween starts.
    insectImage.UpdateColor(new Color(1, 1, 1, 1));
    angelImage.SetAlpha(1);

    // This local `time` hides the field of the same name. All three tweens share it, so the rise
    // and the fade finish together.
    float time = 3.0f;

    // The insect group and the angel each rise 100 units in local space, in a straight line.
    iTween.MoveTo(insectImageGroupObj, iTween.Hash("y", insectImageGroupObj.transform.localPosition.y + 100, "islocal", true, "time", time, "easetype", iTween.EaseType.linear));
    iTween.MoveTo(angelImage.gameObject, iTween.Hash("y", angelImage.transform.localPosition.y + 100, "islocal", true, "time", time, "easetype", iTween.EaseType.linear));

    // The ValueTo tween on the group drives alpha from 1 to 0, and iTween calls the update method
    // by its name on this GameObject.
    iTween.ValueTo(insectImageGroupObj, iTween.Hash("from", 1.0f, "to", 0.0f, "time", time, "easetype", iTween.EaseType.linear, "onupdate", "OnUpdatedInsectFadeOutAnimation", "onupdatetarget", gameObject));
  }

  // 虫フェードアウトアニメーション更新
  private void OnUpdatedInsectFadeOutAnimation(float alpha)
  {
    // The insect and the angel share the same alpha value, so they fade in step.
    insectImage.UpdateColor(new Color(1, 1, 1, alpha));
    angelImage.SetAlpha(alpha);
  }

  // OKボタン押下時
  public void OnClickOkButton()
  {
    // A survivor closes at once. A dead insect first shows the event type's hint, and closing
    // waits for that dialog's callback.
    if (alive)
    {
      FinishDialog();
    }
    else
    {
      // 失敗アドバイス
      string messageText = insectEventType.GetFailedHintMessageText();
      // Message tags in the hint are replaced with an empty string before the hint is shown.
      CommonUIUtil.OpenCommonDialog(StoryUtil.ReplaceMessageTag(messageText, string.Empty), transform, () =>
      {
        // ダイアログを終了
        FinishDialog();
      });      
    }
  }

  // 死亡時のチュートリアル表示
  private void ShowDeadTutorial()
  {
    // The death explanation appears only after the main tutorial is complete and only until the
    // INSECT_DEAD function tutorial is finished.
    if (TutorialLogic.IsCompleteTutorial() && !TutorialLogic.IsFinishFunctionTutorial(GameDef.FUNCTION_TUTORIAL_ID.INSECT_DEAD))
    {
      CommonUIUtil.OpenStoryBaloonDialog(FunctionTutorialStoryType.TYPE.INSECT_DEAD_EXPLANATION.GetTutorialStoryScenes(), transform, () =>
      {
        if (onFinishTutorial != null)
        {
          onFinishTutorial((int)GameDef.FUNCTION_TUTORIAL_ID.INSECT_DEAD);
        }
      });
    }
  }

  // ダイアログ終了
  public void FinishDialog()
  {
    // onOk runs before CloseDialog, so the caller reacts while this dialog still exists.
    if (onOk != null)
    {
      onOk();
    }

    CloseDialog();
  }
//=========================================================================
 // 広告処理
//=========================================================================
	/// <summary>
	/// 広告表示判定
	/// </summary>
	/// <returns></returns>
  private bool IsShowAd()
  {
    // チュートリアルが開放されていない場合
    if (!TutorialLogic.IsCompleteTutorial())
    {
      // No ads are shown before the main tutorial is complete.
      return false;
    }

    // Ads are considered only for surviving insects.
    if (!alive) {
      return false;
    }

    AppSettingsModel appSettings = Singleton<GlobalGameData>.I.appSettings;
    // Random.Range(0,100) with ints returns 0 to 99, and the ad is kept when insectEventSuccess is
    // greater than the roll. So the setting is a percent chance: 30 keeps rolls 0 to 29, 0 never
    // shows an ad, and 100 always does.
    if (appSettings.adRateInfo.insectEventSuccess <= UnityEngine.Random.Range(0,100)) {
      return false;
    }
    
    return true;
  }

	/// <summary>
	/// Unity Ads初期化
	/// </summary>
	public void InitializeUnityAds () {
		// This is called from Initialize only when an ad is planned, so the SDK starts a few
		// seconds before IsReadyUnityAds is checked.
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
	}
	
	/// <summary>
	/// 広告準備完了判定
	/// </summary>
	/// <returns></returns>
	public bool IsReadyUnityAds(){
		// If the placement is not ready, SetActiveOkButton skips the ad and does not set
		// isClickLink.
		return Advertisement.IsReady(PLACEMENT_ID);
	}

	/// <summary>
	/// 広告表示
	/// </summary>
	public void ShowUnityAd () {
			// No result callback is passed, so the dialog does not wait for or react to the end of
			// the ad.
			Advertisement.Show (PLACEMENT_ID);
	}
}
