/*
 * Shows a present from a farm insect. The dialog opens at once, the reward icon bounces in, and
 * then a reward dialog opens. Closing that reward dialog fires onOk and closes this dialog. Each
 * step is started by a timer or by a tween completion callback.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InsectReceivePresentDialog : Dialog
{
    public const float INSECT_IMAGE_WIDTH = 240f;

    [SerializeField]
    private TextMeshProUGUI messageText;

    [SerializeField]
    private GameObject insectImageGroupObj;

    [SerializeField]
    private Image rewardImage;

    private InsectImage insectImage;

    private UserFarmInsectModel userFarmInsectModel;

    private RewardModel rewardModel;

    public Action onOk;

    public static InsectReceivePresentDialog CreateObject(Transform transform)
    {
        return ObjectUtil.CreateObjectFromPath<InsectReceivePresentDialog>("Prefabs/Game/Insect/InsectReceivePresentDialog", transform);
    }

    public void Initialize(UserFarmInsectModel userFarmInsectModel, RewardModel rewardModel)
    {
        this.userFarmInsectModel = userFarmInsectModel;
        this.rewardModel = rewardModel;
        messageText.text = this.userFarmInsectModel.insectGrowth.insect.name + "\nからプレゼント！";
        // The insect is drawn at the scale InsectUtil gives for this farm insect. That is the same
        // scale lookup the level-up dialog uses.
        insectImage = InsectUtil.CreateAndAdjustInsectImage(this.userFarmInsectModel.insectGrowth, insectImageGroupObj, 240f, InsectUtil.GetUserFarmInsectScale(this.userFarmInsectModel), 50f);
        RewardType.TYPE type = RewardType.GetType(this.rewardModel.type);
        rewardImage.sprite = type.GetRewardSprite(this.rewardModel);
        // The icon stays hidden until StartPresentAnimation, which runs one second after the
        // dialog opens.
        rewardImage.gameObject.SetActive(value: false);
        OpenContentDialog();
    }

    private void OpenContentDialog()
    {
        OpenDialog();
        CommonUIUtil.InvokeAction(this, delegate
        {
            StartPresentAnimation();
        }, 1f);
    }

    private void StartPresentAnimation()
    {
        rewardImage.gameObject.SetActive(value: true);
        rewardImage.transform.localScale = new Vector2(0f, 0f);
        // The icon grows from zero to full scale over one second with a bounce. Its completion
        // schedules the reward dialog one more second later.
        iTween.ScaleTo(rewardImage.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 1f, "easetype", iTween.EaseType.easeInOutBounce, "oncomplete", "OnCompletePresentAnimation", "oncompletetarget", base.gameObject));
    }

    private void OnCompletePresentAnimation()
    {
        CommonUIUtil.InvokeAction(this, delegate
        {
            ShowRewardDialog();
        }, 1f);
    }

    /// <summary>
    /// This dialog closes only from the reward dialog's callback, so it stays open until the player
    /// dismisses the reward. onOk runs before CloseDialog.
    /// </summary>
    private void ShowRewardDialog()
    {
        CommonUIUtil.OpenGetRewardDialogWithReward(rewardModel, base.transform, delegate
        {
            if (onOk != null)
            {
                onOk();
            }

            CloseDialog();
        });
    }
}
