/*
 * Plays the evolution sequence for one farm insect, then hands off to a reward dialog, a tutorial
 * or an ad. Initialize builds the before and after images, hides the text, effect and OK button,
 * and after a delay starts the Update loop, which flips between the two images for seven seconds.
 * FinishEvolveAnimation then chains delayed calls in order: a rotating effect, a bouncing text,
 * the message dialog with the new-entry effect, and finally the OK button with the heart reward
 * dialog. When that reward dialog closes, an ad plays only if no function tutorial opened, the
 * roll made in Initialize passed, and a video is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Common.Define;
using Common.Util;
using TMPro;
using GameDataAssociation.Model;
using GameDef;
using UnityEngine.Advertisements;

public class InsectEvolveDialog : Dialog {

	public const float INSECT_IMAGE_WIDTH = 240;

	private const float EVOLVE_ANIMATION_START_DURATION = 0.8f;

	/// <summary>
	/// Length of the flip loop, counted from StartEvolveAnimation; once time reaches it, Update
	/// calls FinishEvolveAnimation.
	/// </summary>
	private const float EVOLVE_ANIMATION_TOTAL_DURATION = 7f;
	private const float EVOLVE_ANIMATION_ORIGINAL_IMAGE_DURATION = 0.1f;
	/// <summary>
	/// Per-cycle head start given to the old image's wait, capped at 0.75 in Update, so the old
	/// image stays up 0.8 - 0.09n seconds: 0.8, 0.71, 0.62 and so on, down to 0.05 from cycle nine
	/// onward.
	/// </summary>
	private const float EVOLVE_ANIMATION_ADD_TIME = 0.09f;
	private const float EVOLVE_ANIMATION_MIN_TIME = 0.05f;

	[SerializeField]
	private TextMeshProUGUI evolveText = null;
	[SerializeField]
	private TextMeshProUGUI messageText = null;
	[SerializeField]
	private Image effectImage = null;
	[SerializeField]
	private GameObject insectImageGroupObj = null;
	[SerializeField]
	private GameObject newInsectImageGroupObj = null;
	[SerializeField]
	private GameObject newEffectGroupObj = null;
	[SerializeField]
	private Button okButton = null;

	private InsectImage insectImage;
	private InsectImage newInsectImage;
    private NewEffect newEffect;
    
    private UserFarmInsectModel userFarmInsectModel;
    private UserFarmInsectModel newUserFarmInsectModel;
    private RewardModel addHeartReward;
    private bool isNew;

    // 進化演出
    private bool isEvolve;
	private bool isOriginalImage;
	/// <summary>
	/// Number of new-to-old flips done so far, which drives the head start added to displayTime.
	/// </summary>
	private int animationCount;
	/// <summary>
	/// Total time since StartEvolveAnimation; displayTime is time on the current image and can
	/// start above zero.
	/// </summary>
	private float time;
	private float displayTime;
    /// <summary>
    /// Rolled once in Initialize so the ad decision does not change later.
    /// </summary>
    private bool isShowAd;

    public Action onOk;
    public Action<int> onFinishTutorial;

    // UnityAdsのPlacement ID
	private const string PLACEMENT_ID = "video";

	public static InsectEvolveDialog CreateObject(Transform transform) {
		return ObjectUtil.CreateObjectFromPath<InsectEvolveDialog>("Prefabs/Game/Insect/InsectEvolveDialog", transform);
	}

	/// <summary>
	/// Runs only while isEvolve is set, and both timers advance by frame delta, so each switch
	/// lands on the first frame past its threshold and at most one switch happens per frame. The
	/// total-duration check comes after the switch logic, so FinishEvolveAnimation overrides
	/// whatever image that frame chose.
	/// </summary>
	void Update() {
        if (!isEvolve) {
			return;
		}

		time += Time.deltaTime;
		displayTime += Time.deltaTime;

		// NOTE: isOriginalImageがtrueのステータス時に指定時間が経過したら変更する
		if (isOriginalImage) {
			// NOTE: ステータス変更
			if (EVOLVE_ANIMATION_START_DURATION <= displayTime) {
				// The evolve sound plays on every switch to the new image, not only the first one.
				Singleton<SoundManager>.I.PlaySE(SoundManager.SE.insect_evolve);
				isOriginalImage = false;
				UpdateInsectImage();
				displayTime = 0f;
			}
		} else {
			// The new image flashes for 0.1 seconds before the old one returns.
			if (EVOLVE_ANIMATION_ORIGINAL_IMAGE_DURATION <= displayTime) {
				// 間隔が増えていく
				isOriginalImage = true;
				UpdateInsectImage();

				// Example: on the fourth flip animationCount is 3, so addTime is 0.27 and the old
				// image shows for 0.8 - 0.27 = 0.53 seconds before the next flash.
				float addTime = EVOLVE_ANIMATION_ADD_TIME * animationCount;
				float maxTime = 0.75f;
				if (maxTime < addTime) {
					addTime = maxTime;
				}
				displayTime = addTime;

				animationCount += 1;
			}
		}


		// 指定時間を超えた時
		if (EVOLVE_ANIMATION_TOTAL_DURATION <= time) {
			// 進化演出を終了
			FinishEvolveAnimation();
		}
	}

	// 昆虫画像の表示を更新
	private void UpdateInsectImage() {
		// Both groups are hidden first, so exactly one is active after the call.
		insectImageGroupObj.SetActive(false);
		newInsectImageGroupObj.SetActive(false);

		// NOTE: isOriginalImageがtrueの時は、昆虫の進化前のイメージを表示
		// NOTE: isOriginalImageがfalseの時は、昆虫の進化後のイメージを表示
		if (isOriginalImage) {
			insectImageGroupObj.SetActive(true);
		} else {
			newInsectImageGroupObj.SetActive(true);
		}
	}

	// ダイアログ表示時に表示する
	public void Initialize(UserFarmInsectModel userFarmInsectModel, UserFarmInsectModel newUserFarmInsectModel, RewardModel addHeartReward, bool isNew) {
		this.userFarmInsectModel = userFarmInsectModel;
		this.newUserFarmInsectModel = newUserFarmInsectModel;
		this.addHeartReward = addHeartReward;
		this.isNew = isNew;

		InsectGrowthType.TYPE newType = InsectGrowthType.GetType(this.newUserFarmInsectModel.insectGrowth.growth);

		this.messageText.text = this.newUserFarmInsectModel.insectGrowth.insect.name + "\nが" + InsectGrowthTypeExtend.GetName(newType) + "に進化した！";

		insectImage = InsectUtil.CreateAndAdjustInsectImage(
			this.userFarmInsectModel.insectGrowth, insectImageGroupObj, INSECT_IMAGE_WIDTH, 1f, 50);
		newInsectImage = InsectUtil.CreateAndAdjustInsectImage(
			this.newUserFarmInsectModel.insectGrowth, newInsectImageGroupObj, INSECT_IMAGE_WIDTH, 1f, 50);

		//  進化演出用処理
		// 最初は進化前の姿が表示される
		isOriginalImage = true;
		UpdateInsectImage();

		// 新規エフェクトを作成
		newEffect = CreateNewEffect();

		// レベルアップアニメーション
		dialogBgObj.transform.localScale = new Vector2(0f, 0f);
		evolveText.gameObject.SetActive(false);
		effectImage.gameObject.SetActive(false);
		okButton.gameObject.SetActive(false);

		// 少し待ってレベルアップアニメーションを開始する
		CommonUIUtil.InvokeAction(this, delegate () {
			StartEvolveAnimation();
		}, 1);

        // Unity Ads is initialized here, well before IsReadyUnityAds is checked when the reward
        // dialog closes.
        isShowAd = IsShowAd();
        if (isShowAd) {
            InitializeUnityAds();
    	}
	}

	// NOTE: 新規エフェクト作成
    public NewEffect CreateNewEffect() {
        NewEffect newEffect = NewEffect.CreateObject(newEffectGroupObj.transform);
        newEffect.Initialize();
        return newEffect;
    }
    
	// NOTE: 進化演出を開始
	private void StartEvolveAnimation() {
		// Background music stays stopped until SetActiveOkButton starts the home track.
		Singleton<SoundManager>.I.StopBGM();
        
		// 開始
		isEvolve = true;

		// リセットしておく
		time = 0f;
		displayTime = 0f;
		animationCount = 0;
	}

	// NOTE: 進化演出を終了
	private void FinishEvolveAnimation() {
		// Clearing isEvolve first stops Update from flipping the image again.
		isEvolve = false;

		// 最後は進化後の姿が表示される
		isOriginalImage = false;
		UpdateInsectImage();

		// 回転エフェクトを動かす
		AnimationUtil.StartLoopRotateAnimation(effectImage.gameObject);

		CommonUIUtil.InvokeAction(this, delegate () {
			StartEvolveTextAnimation();
		}, 0f);
	}

	// エボルブアニメーション
	public void StartEvolveTextAnimation() {
		evolveText.gameObject.SetActive(true);
		evolveText.transform.localScale = new Vector2(0f, 0f);
        Singleton<SoundManager>.I.PlaySE(SoundManager.SE.insect_evolve_finish);

		// iTween calls OnCompleteLevelUpAnimation by name on this gameObject, so that method must
		// stay public and keep its exact name.
		iTween.ScaleTo(evolveText.gameObject, iTween.Hash(
			"x", 1.0f,
			"y", 1.0f,
			"time", (0.3f),
			"easetype", iTween.EaseType.easeInOutBounce,
			"oncomplete", "OnCompleteLevelUpAnimation",
			"oncompletetarget", gameObject));
	}

	// レベルアップアニメーション完了時に呼び出される
	public void OnCompleteLevelUpAnimation() {
		// The new image and text stay on screen for this pause before the message step.
		CommonUIUtil.InvokeAction(this, delegate () {
			OpenContentDialog();
		}, 5);
	}

	// 進化メッセージのダイアログを開く
	private void OpenContentDialog() {
		// NOTE: 少し遅く鳴らさないと一瞬聞こえない
		CommonUIUtil.InvokeAction(this, delegate () {
			PlayLevelUpEndSE();
		}, 0.3f);
		
		// The message dialog opens only when messageText has content.
		if (!string.IsNullOrEmpty(messageText.text)) {
			OpenDialog();
		}
        
		// If the insect register Picturebook, it will be displayed new.
		if (isNew) {
            newEffect.StartAnimation();
		}

		CommonUIUtil.InvokeAction(this, delegate () {
			SetActiveOkButton();
		}, 1);
    }

	private void SetActiveOkButton() {
		Singleton<SoundManager>.I.PlayBGM(SoundManager.BGM.home);

		okButton.gameObject.SetActive(true);
		// When the reward dialog closes, the function tutorial takes priority; the ad is tried
		// only if ShowTutorial returns false.
		CommonUIUtil.OpenGetRewardDialogWithReward(addHeartReward, transform, delegate () {
            // 報酬画面が閉じられたら広告を表示する
            if (!ShowTutorial()) {
                if (isShowAd) {
                    if (IsReadyUnityAds()) {
                        Singleton<GameDataManager>.I.isClickLink = true;
                        ShowUnityAd();
                    }
                }
            }
        });
	}

	// レベルアップ完了SEを鳴らす
	private void PlayLevelUpEndSE() {
		Singleton<SoundManager>.I.PlaySE(SoundManager.SE.mission_received);
	}
    
    /// <summary>
    /// Returns true only when the main tutorial is complete and the insect-evolve function tutorial
    /// is not; it then opens that story and passes 5 to onFinishTutorial when the story closes.
    /// </summary>
    private bool ShowTutorial() {
        // チュートリアル完了後、進化の機能チュートリアルが未完了の時
        if (TutorialLogic.IsCompleteTutorial() && TutorialLogic.IsFinishFunctionTutorial(GameDef.FUNCTION_TUTORIAL_ID.INSECT_EVOLVE) == false) {
            List<StorySceneModel> storySceneModels = FunctionTutorialStoryTypeExtend.GetTutorialStoryScenes(FunctionTutorialStoryType.TYPE.INSECT_EVOLVE_EXPLANATION);
            CommonUIUtil.OpenStoryBaloonDialog(storySceneModels, transform, delegate () {
                if (onFinishTutorial != null) {
                    onFinishTutorial(5);
                }
            });
            return true;
        }
        return false;
    }

    public void OnClickOkButton() {
		if (onOk != null) {
			onOk();
		}
		CloseDialog();
    }
    
    private bool IsShowAd() {
        // チュートリアルを完了している
        if (TutorialLogic.IsCompleteTutorial() == false) {
            return false;
        }

        // 確率
        if (Singleton<GlobalGameData>.I.appSettings.adRateInfo.insectEvolve <= UnityEngine.Random.Range(0, 100)) {
            return false;
        }
        return true;
    }
    public void InitializeUnityAds() {
        // Initializes the default Advertisements  IDs for each platform.
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
	}
	public bool IsReadyUnityAds() {
        // UnityAdsの動画が再生可能かどうか
		return Advertisement.IsReady(PLACEMENT_ID);
	}
	public void ShowUnityAd() {
        // UnityAdsを再生する
		Advertisement.Show(PLACEMENT_ID);
	}
}
