/*
 * Plays the level-up sequence for a farm insect. Initialize takes the old and new insect models
 * and builds one image for each. A chain of timed callbacks then runs: the old image pulses
 * between the two scales, the view swaps to the new image, and the level-up text bounces in. After
 * that the content dialog opens, the OK button appears and a reward dialog opens. The
 * isOriginalImage, animationCount and isShowAd fields carry state between these steps. The ad roll
 * happens once, in Initialize, and its result is only used after the reward dialog closes.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InsectLevelUpDialog : Dialog
{
    public const float INSECT_IMAGE_WIDTH = 240f;

    [SerializeField]
    private TextMeshProUGUI levelUpText;

    [SerializeField]
    private TextMeshProUGUI levelText;

    [SerializeField]
    private TextMeshProUGUI messageText;

    [SerializeField]
    private Image effectImage;

    [SerializeField]
    private GameObject insectImageGroupObj;

    [SerializeField]
    private GameObject newInsectImageGroupObj;

    [SerializeField]
    private Button okButton;

    private InsectImage insectImage;

    private InsectImage newInsectImage;

    private UserFarmInsectModel userFarmInsectModel;

    private UserFarmInsectModel newUserFarmInsectModel;

    private RewardModel addHeartReward;

    private bool isOriginalImage;

    /// <summary>
    /// Counts finished grow tweens. OnCompleteLevelUpAnimation reads it to decide when the pulsing
    /// stops. Nothing resets it, so one instance runs the sequence once.
    /// </summary>
    private int animationCount;

    private float orgScale;

    private float newScale;

    private bool isShowAd;

    public Action onOk;

    public Action<int> onFinishTutorial;

    public static InsectLevelUpDialog CreateObject(Transform transform)
    {
        return ObjectUtil.CreateObjectFromPath<InsectLevelUpDialog>("Prefabs/Game/Insect/InsectLevelUpDialog", transform);
    }

    private void Update()
    {
    }

    /// <summary>
    /// Both groups are hidden first, so exactly one of them ends up active. Which one depends on
    /// isOriginalImage: true shows the old image and false shows the new one.
    /// </summary>
    private void UpdateInsectImage()
    {
        insectImageGroupObj.SetActive(value: false);
        newInsectImageGroupObj.SetActive(value: false);

        if (isOriginalImage)
        {
            insectImageGroupObj.SetActive(value: true);
        }
        else
        {
            newInsectImageGroupObj.SetActive(value: true);
        }
    }

    public void Initialize(UserFarmInsectModel userFarmInsectModel, UserFarmInsectModel newUserFarmInsectModel, RewardModel addHeartReward)
    {
        this.userFarmInsectModel = userFarmInsectModel;
        this.newUserFarmInsectModel = newUserFarmInsectModel;
        this.addHeartReward = addHeartReward;
        // The message is built from the new model's insect name plus a fixed suffix. That makes it
        // non-empty, which matters to the check in OpenContentDialog.
        messageText.text = this.newUserFarmInsectModel.insectGrowth.insect.name + "\nが成長して大きくなった！";
        levelText.text = this.newUserFarmInsectModel.level.ToString();
        orgScale = InsectUtil.GetUserFarmInsectScale(this.userFarmInsectModel);
        insectImage = InsectUtil.CreateAndAdjustInsectImage(this.userFarmInsectModel.insectGrowth, insectImageGroupObj, 240f, orgScale, 50f);
        newScale = InsectUtil.GetUserFarmInsectScale(this.newUserFarmInsectModel);
        newInsectImage = InsectUtil.CreateAndAdjustInsectImage(this.newUserFarmInsectModel.insectGrowth, newInsectImageGroupObj, 240f, newScale, 50f);
        // The background starts at scale zero, so no dialog frame shows while the insect animation
        // plays. It is only revealed later, through OpenDialog.
        dialogBgObj.transform.localScale = new Vector2(0f, 0f);
        levelUpText.gameObject.SetActive(value: false);
        levelText.gameObject.SetActive(value: false);
        effectImage.gameObject.SetActive(value: false);
        okButton.gameObject.SetActive(value: false);
        isOriginalImage = true;
        UpdateInsectImage();
        // The first animation starts one second after Initialize returns. The fields set above
        // must already be in place by then.
        CommonUIUtil.InvokeAction(this, delegate
        {
            StartLevelUpAnimation();
        }, 1f);
        // The ad roll is made once, here. SDK initialization starts now, well before
        // IsReadyUnityAds is checked at the end of the sequence.
        isShowAd = IsShowAd();
        if (isShowAd)
        {
            InitializeUnityAds();
        }
    }

    /// <summary>
    /// Both scales come from InsectUtil in Initialize, and the group snaps to orgScale before
    /// tweening to newScale over 0.2 s. The growth sound is scheduled 0.3 s after each start, so it
    /// plays once per grow.
    /// </summary>
    private void StartLevelUpAnimation()
    {
        insectImageGroupObj.transform.localScale = new Vector2(orgScale, orgScale);
        iTween.ScaleTo(insectImageGroupObj.gameObject, iTween.Hash("x", newScale, "y", newScale, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompleteLevelUpAnimation", "oncompletetarget", base.gameObject));
        CommonUIUtil.InvokeAction(this, delegate
        {
            PlayGrowthSE();
        }, 0.3f);
    }

    public void PlayGrowthSE()
    {
        Singleton<SoundManager>.I.PlaySE(SoundManager.SE.insect_evolve);
    }

    /// <summary>
    /// Trace of the pulse: grow (count 1), shrink, grow (count 2), shrink, grow (count 3). At count
    /// 3 the chain stops and FinishLevelUpAnimation runs 0.5 s later. The result is three grows and
    /// two shrinks, and the old image ends at newScale.
    /// </summary>
    private void OnCompleteLevelUpAnimation()
    {
        animationCount++;

        if (3 <= animationCount)
        {
            CommonUIUtil.InvokeAction(this, delegate
            {
                FinishLevelUpAnimation();
            }, 0.5f);
        }
        else
        {
            StartLevelUpBackAnimation();
        }
    }

    /// <summary>
    /// This is the reverse tween, from newScale back to orgScale. Its completion restarts the grow,
    /// which closes the loop counted by animationCount.
    /// </summary>
    private void StartLevelUpBackAnimation()
    {
        insectImageGroupObj.transform.localScale = new Vector2(newScale, newScale);
        iTween.ScaleTo(insectImageGroupObj.gameObject, iTween.Hash("x", orgScale, "y", orgScale, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompleteLevelUpBackAnimation", "oncompletetarget", base.gameObject));
    }

    private void OnCompleteLevelUpBackAnimation()
    {
        StartLevelUpAnimation();
    }

    /// <summary>
    /// The view swaps from the old-image group to the new-image group here, after the pulsing ends.
    /// </summary>
    private void FinishLevelUpAnimation()
    {
        isOriginalImage = false;
        UpdateInsectImage();
        AnimationUtil.StartLoopRotateAnimation(effectImage.gameObject);
        CommonUIUtil.InvokeAction(this, delegate
        {
            StartLevelUpTextAnimation();
        }, 0f);
    }

    /// <summary>
    /// The text starts at zero scale and bounces up to full size over 0.3 s. Its completion
    /// callback reveals the level number.
    /// </summary>
    public void StartLevelUpTextAnimation()
    {
        levelUpText.gameObject.SetActive(value: true);
        levelUpText.transform.localScale = new Vector2(0f, 0f);
        Singleton<SoundManager>.I.PlaySE(SoundManager.SE.user_levelup);
        iTween.ScaleTo(levelUpText.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutBounce, "oncomplete", "OnCompleteLevelUpTextAnimation", "oncompletetarget", base.gameObject));
    }

    /// <summary>
    /// The content dialog opens three seconds after the level number appears.
    /// </summary>
    public void OnCompleteLevelUpTextAnimation()
    {
        levelText.gameObject.SetActive(value: true);
        CommonUIUtil.InvokeAction(this, delegate
        {
            OpenContentDialog();
        }, 3f);
    }

    /// <summary>
    /// Two timers run from the same moment: the closing sound at 0.3 s and the OK button at 1 s.
    /// OpenDialog itself runs right away, when the message text is non-empty.
    /// </summary>
    private void OpenContentDialog()
    {
        CommonUIUtil.InvokeAction(this, delegate
        {
            PlayLevelUpEndSE();
        }, 0.3f);

        if (!string.IsNullOrEmpty(messageText.text))
        {
            OpenDialog();
        }

        CommonUIUtil.InvokeAction(this, delegate
        {
            SetActiveOkButton();
        }, 1f);
    }

    /// <summary>
    /// Revealing the OK button also switches the music to the home BGM and opens the heart reward
    /// dialog. When that reward dialog closes, the tutorial check comes first, and an ad can show
    /// only if no tutorial opened.
    /// </summary>
    private void SetActiveOkButton()
    {
        Singleton<SoundManager>.I.PlayBGM(SoundManager.BGM.home);
        okButton.gameObject.SetActive(value: true);

        CommonUIUtil.OpenGetRewardDialogWithReward(addHeartReward, base.transform, delegate
        {
            // ShowTutorial is evaluated first and has side effects. If it opens the tutorial it
            // returns true, and the ad is skipped for this level-up.
            if (!ShowTutorial() && isShowAd && IsReadyUnityAds())
            {
                Singleton<GameDataManager>.I.isClickLink = true;
                ShowUnityAd();
            }
        });
    }

    private void PlayLevelUpEndSE()
    {
        Singleton<SoundManager>.I.PlaySE(SoundManager.SE.mission_received);
    }

    /// <summary>
    /// The tutorial shows only when the main tutorial is complete and this function tutorial is not
    /// yet marked finished. The caller receives the fixed value passed to onFinishTutorial once the
    /// balloon dialog ends.
    /// </summary>
    private bool ShowTutorial()
    {
        if (TutorialLogic.IsCompleteTutorial() && !TutorialLogic.IsFinishFunctionTutorial(GameDef.FUNCTION_TUTORIAL_ID.INSECT_LEVEL_UP))
        {
            CommonUIUtil.OpenStoryBaloonDialog(FunctionTutorialStoryType.TYPE.INSECT_LEVEL_UP_EXPLANATION.GetTutorialStoryScenes(), base.transform, delegate
            {
                if (onFinishTutorial != null)
                {
                    onFinishTutorial(4);
                }
            });
            return true;
        }

        return false;
    }

    public void OnClickOkButton()
    {
        if (onOk != null)
        {
            onOk();
        }

        CloseDialog();
    }

    /// <summary>
    /// Random.Range(0, 100) on ints returns a value from 0 to 99. With a rate of 30, the rolls 0 to
    /// 29 show an ad, which is 30 of 100 values, or 30%. A rate of 100 or more shows on every roll,
    /// and a rate of 0 or less never shows. Players still in the main tutorial never get an ad.
    /// </summary>
    private bool IsShowAd()
    {
        if (!TutorialLogic.IsCompleteTutorial())
        {
            return false;
        }

        if (Singleton<GlobalGameData>.I.appSettings.adRateInfo.insectLevelUp <= UnityEngine.Random.Range(0, 100))
        {
            return false;
        }

        return true;
    }

    private const string PLACEMENT_ID = "video";

    public void InitializeUnityAds()
    {
        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
    }

    public bool IsReadyUnityAds()
    {
        return UnityEngine.Advertisements.Advertisement.IsReady(PLACEMENT_ID);
    }

    public void ShowUnityAd()
    {
        UnityEngine.Advertisements.Advertisement.Show(PLACEMENT_ID);
    }
}
