/*
 * Announces that an insect can now be raised. The effect fades in and then starts rotating, and
 * the insect appears. The title bounces in, and later the content dialog opens with an OK button.
 * Each step is chained through timers or tween completion callbacks that start in Initialize. Once
 * the OK button shows, Update advances the insect's standing animation each frame. OK fires onOk
 * and then destroys the whole GameObject.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InsectReleaseDialog : Dialog
{
    public const float INSECT_IMAGE_WIDTH = 240f;

    [SerializeField]
    private TextMeshProUGUI titleText;

    [SerializeField]
    private TextMeshProUGUI messageText;

    [SerializeField]
    private Image effectImage;

    [SerializeField]
    private GameObject insectImageGroupObj;

    [SerializeField]
    private Button okButton;

    private InsectImage insectImage;

    private InsectGrowthModel insectGrowthModel;

    /// <summary>
    /// Seconds of standing animation so far. Only Update adds to it, and only while
    /// isInsectAnimation is true. It starts counting when the OK button appears.
    /// </summary>
    private float time;

    private bool isInsectAnimation;

    public Action onOk;

    public static InsectReleaseDialog CreateObject(Transform transform)
    {
        return ObjectUtil.CreateObjectFromPath<InsectReleaseDialog>("Prefabs/Game/Insect/InsectReleaseDialog", transform);
    }

    /// <summary>
    /// UpdateStandingAnimation receives the accumulated time, not the frame delta. For example,
    /// three frames of 0.016 s pass about 0.048.
    /// </summary>
    private void Update()
    {
        if (isInsectAnimation)
        {
            time += Time.deltaTime;
            insectImage.UpdateStandingAnimation(time);
        }
    }

    public void Initialize(InsectGrowthModel insectGrowthModel)
    {
        this.insectGrowthModel = insectGrowthModel;
        messageText.text = this.insectGrowthModel.insect.name + "\nが育てられるようになった！";
        // Unlike the farm-insect dialogs, this one draws the insect at a fixed scale of 1, because
        // it only has the growth model and no farm insect.
        insectImage = InsectUtil.CreateAndAdjustInsectImage(this.insectGrowthModel, insectImageGroupObj, 240f, 1f, 50f);
        // Everything starts hidden, and the background sits at zero scale until OpenDialog. The
        // first step, the effect fade, starts 0.5 s later.
        dialogBgObj.transform.localScale = new Vector2(0f, 0f);
        titleText.gameObject.SetActive(value: false);
        effectImage.gameObject.SetActive(value: false);
        okButton.gameObject.SetActive(value: false);
        insectImageGroupObj.SetActive(value: false);
        isInsectAnimation = false;
        CommonUIUtil.InvokeAction(this, delegate
        {
            StartEffectAnimation();
        }, 0.5f);
    }

    private void StartEffectAnimation()
    {
        effectImage.gameObject.SetActive(value: true);
        effectImage.SetAlpha(0f);
        // The tween drives alpha from 0 to 1 over one second through OnUpdateEffectAnimation.
        // OnCompleteEffectAnimation then sets exactly 1, so the image ends fully opaque.
        iTween.ValueTo(effectImage.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "easetype", iTween.EaseType.linear, "onupdate", "OnUpdateEffectAnimation", "onupdatetarget", base.gameObject, "oncomplete", "OnCompleteEffectAnimation", "oncompletetarget", base.gameObject));
    }

    private void OnUpdateEffectAnimation(float alpha)
    {
        effectImage.SetAlpha(alpha);
    }

    /// <summary>
    /// Several things happen together here: the sound plays, the insect shows and the effect starts
    /// rotating. The title animation follows one second later.
    /// </summary>
    public void OnCompleteEffectAnimation()
    {
        effectImage.SetAlpha(1f);
        Singleton<SoundManager>.I.PlaySE(SoundManager.SE.get_reward);
        insectImageGroupObj.SetActive(value: true);
        AnimationUtil.StartLoopRotateAnimation(effectImage.gameObject);
        CommonUIUtil.InvokeAction(this, delegate
        {
            StartTitleTextAnimation();
        }, 1f);
    }

    public void StartTitleTextAnimation()
    {
        titleText.gameObject.SetActive(value: true);
        titleText.transform.localScale = new Vector2(0f, 0f);
        iTween.ScaleTo(titleText.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutBounce, "oncomplete", "OnCompleteTitleTextAnimation", "oncompletetarget", base.gameObject));
    }

    public void OnCompleteTitleTextAnimation()
    {
        Singleton<SoundManager>.I.PlaySE(SoundManager.SE.insect_release);
        CommonUIUtil.InvokeAction(this, delegate
        {
            OpenContentDialog();
        }, 3f);
    }

    /// <summary>
    /// The content sound plays at 0.3 s and the OK button appears at 1 s, both counted from when
    /// the dialog opens.
    /// </summary>
    private void OpenContentDialog()
    {
        OpenDialog();
        CommonUIUtil.InvokeAction(this, delegate
        {
            PlayOpenContentSE();
        }, 0.3f);

        CommonUIUtil.InvokeAction(this, delegate
        {
            SetActiveOkButton();
        }, 1f);
    }

    private void PlayOpenContentSE()
    {
        Singleton<SoundManager>.I.PlaySE(SoundManager.SE.mission_received);
    }

    /// <summary>
    /// Turning on isInsectAnimation here means the insect only starts its standing motion once the
    /// player can dismiss the dialog.
    /// </summary>
    private void SetActiveOkButton()
    {
        isInsectAnimation = true;
        okButton.gameObject.SetActive(value: true);
    }

    public void OnClickOkButton()
    {
        if (onOk != null)
        {
            onOk();
        }

        // This destroys the GameObject directly instead of calling CloseDialog.
        UnityEngine.Object.Destroy(base.gameObject);
    }
}
