/*
 * Plays an insect story in two passes of a black fade. The isPlay flag decides what each pass
 * does. On the first pass, ShowStory fades to black, reveals the view and the insect, and fades
 * back. Tapping the balloon area then plays the story scenes, sets isPlay, and after any reward
 * dialog fades to black again. With isPlay set, that second fade calls onFinishStory and destroys
 * the dialog.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InsectStoryDialog : Dialog
{
    public const float INSECT_IMAGE_WIDTH = 330f;

    [SerializeField]
    private TextMeshProUGUI messageText;

    [SerializeField]
    private GameObject insectImageGroupObj;

    [SerializeField]
    private Image nextArrowImage;

    [SerializeField]
    private GameObject tellerImageGroupObj;

    [SerializeField]
    private GameObject balloonImageGroupObj;

    [SerializeField]
    private GameObject blackColider;

    [SerializeField]
    private GameObject viewGroupObj;

    private InsectImage insectImage;

    private InsectGrowthModel insectGrowthModel;

    private InsectStoryModel insectStory;

    private List<StorySceneModel> insectStoryScenes;

    private RewardModel rewardModel;

    /// <summary>
    /// This flag is false until the balloon is tapped. OnCompleteColiderFadeIn and
    /// OnCompleteColiderFadeOut read it to choose between revealing the view and finishing.
    /// </summary>
    private bool isPlay;

    public Action onFinishStory;

    public static InsectStoryDialog CreateObject(Transform transform)
    {
        return ObjectUtil.CreateObjectFromPath<InsectStoryDialog>("Prefabs/Game/Insect/InsectStoryDialog", transform);
    }

    public void Initialize(InsectGrowthModel insectGrowthModel, InsectStoryModel insectStory, List<StorySceneModel> insectStoryScenes, RewardModel rewardModel)
    {
        this.insectGrowthModel = insectGrowthModel;
        this.insectStory = insectStory;
        this.insectStoryScenes = insectStoryScenes;
        this.rewardModel = rewardModel;
        // The title is wrapped in Japanese corner brackets.
        messageText.text = "『" + this.insectStory.title + "』";
        // The story view uses a wider image and a different last argument than the other insect
        // dialogs. The scale is fixed at 1.
        insectImage = InsectUtil.CreateAndAdjustInsectImage(this.insectGrowthModel, insectImageGroupObj, 330f, 1f, 100f);
        insectImageGroupObj.SetActive(value: false);
        viewGroupObj.SetActive(value: false);
        isPlay = false;
        StartArrowAnimation();
    }

    public void ShowStory()
    {
        ColiderFadeIn();
    }

    /// <summary>
    /// The black overlay is made active at alpha 0 and tweened to fully opaque over 0.5 s, with
    /// each step going through OnUpdateBlackColiderValue.
    /// </summary>
    private void ColiderFadeIn()
    {
        blackColider.SetActive(value: true);
        SetBlackColiderAlpha(0f);
        iTween.ValueTo(blackColider, iTween.Hash("from", 0f, "to", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "OnUpdateBlackColiderValue", "onupdatetarget", base.gameObject, "oncomplete", "OnCompleteColiderFadeIn", "oncompletetarget", base.gameObject));
    }

    /// <summary>
    /// The screen is fully black at this point, so view changes made here are hidden. A fade-out
    /// starts on both branches.
    /// </summary>
    public void OnCompleteColiderFadeIn()
    {
        SetBlackColiderAlpha(1f);

        if (isPlay)
        {
            FinishStory();
            viewGroupObj.SetActive(value: false);
        }
        else
        {
            viewGroupObj.SetActive(value: true);
            StartArrowAnimation();
        }

        ColiderFadeOut();
    }

    private void ColiderFadeOut()
    {
        iTween.ValueTo(blackColider, iTween.Hash("from", 1f, "to", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "OnUpdateBlackColiderValue", "onupdatetarget", base.gameObject, "oncomplete", "OnCompleteColiderFadeOut", "oncompletetarget", base.gameObject));
    }

    /// <summary>
    /// The overlay is deactivated once transparent. On the first pass the insect then scales in.
    /// When isPlay is set, this calls FinishStory.
    /// </summary>
    public void OnCompleteColiderFadeOut()
    {
        blackColider.SetActive(value: false);

        if (isPlay)
        {
            FinishStory();
        }
        else
        {
            StartInsectAnimation();
        }
    }

    private void OnUpdateBlackColiderValue(float alpha)
    {
        SetBlackColiderAlpha(alpha);
    }

    /// <summary>
    /// GetComponent runs on every alpha update, so blackColider must carry an Image component.
    /// </summary>
    private void SetBlackColiderAlpha(float alpha)
    {
        Image component = blackColider.GetComponent<Image>();
        component.SetAlpha(alpha);
    }

    public void StartInsectAnimation()
    {
        insectImageGroupObj.SetActive(value: true);
        insectImageGroupObj.transform.localScale = new Vector2(0f, 0f);
        // The insect scales from zero to full size over 0.3 s with a back ease, which briefly
        // overshoots.
        iTween.ScaleTo(insectImageGroupObj, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutBack, "oncomplete", "OnCompleteInsectAnimation", "oncompletetarget", base.gameObject));
    }

    public void OnCompleteInsectAnimation()
    {
    }

    private void StartArrowAnimation()
    {
        nextArrowImage.SetAlpha(0f);
        // The loopType "loop" makes the alpha restart at 0 each time it reaches 1, so the arrow
        // fades in every 1.5 s for as long as the tween runs.
        iTween.ValueTo(nextArrowImage.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1.5f, "loopType", "loop", "easetype", iTween.EaseType.linear, "onupdate", "OnUpdatedArrowAnimation", "onupdatetarget", base.gameObject));
    }

    private void OnUpdatedArrowAnimation(float alpha)
    {
        nextArrowImage.SetAlpha(alpha);
    }

    /// <summary>
    /// The callback passed here runs later, after the story scenes finish. So the teller and
    /// balloon are hidden and isPlay is set before the final fade starts. When a reward exists, the
    /// closing fade waits for the reward dialog to be dismissed, plus 0.5 s.
    /// </summary>
    public void OnClickBalloonBg()
    {
        CommonUIUtil.OpenStoryBaloonDialogForClearColider(insectStoryScenes, base.transform, delegate
        {
            if (ItemUtil.IsExistReward(rewardModel))
            {
                CommonUIUtil.OpenGetRewardDialogWithReward(rewardModel, base.transform, delegate
                {
                    CommonUIUtil.InvokeAction(this, delegate
                    {
                        ColiderFadeIn();
                    }, 0.5f);
                });
            }
            else
            {
                CommonUIUtil.InvokeAction(this, delegate
                {
                    ColiderFadeIn();
                }, 0.5f);
            }
        });

        tellerImageGroupObj.gameObject.SetActive(value: false);
        balloonImageGroupObj.gameObject.SetActive(value: false);
        isPlay = true;
    }

    private void FinishStory()
    {
        if (onFinishStory != null)
        {
            onFinishStory();
        }

        Destroy(base.gameObject);
    }
}
