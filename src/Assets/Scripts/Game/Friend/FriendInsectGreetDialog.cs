/*
 * Shows a friend's insect visiting the farm, with a walking animation and a greet button. Pressing
 * greet only raises onGreet. StartGreetAnimation takes the reward and the updated user; 0.5 s
 * later it pops up a balloon with a sound, waits 1 s after the pop ends and opens the reward
 * dialog. Closing that dialog adds the coins to the header, sets isGreeted on the shared insect
 * model and locks the button.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;

public class FriendInsectGreetDialog : Dialog {
    /// <summary>
    /// The width passed to the insect image layout.
    /// </summary>
    public const float INSECT_IMAGE_WIDTH = 240.0f;
    [SerializeField] private TextMeshProUGUI messageText;
    [SerializeField] private GameObject insectImageGroupObj;
    [SerializeField] private Image balloonImage;
    [SerializeField] private Button greetButton;
    [SerializeField] private TextMeshProUGUI greetButtonText;
    [SerializeField] private TextMeshProUGUI greetedText;

    private InsectImage insectImage;
    private FriendUserFarmInsectModel friendUserFarmInsectModel;
    private RewardModel rewardModel;
    private UserModel afterUserModel;

    /// <summary>
    /// Seconds since updates began, which drive the walking animation.
    /// </summary>
    private float time = 0.0f;

    public Action<FriendUserFarmInsectModel> onGreet;

    public static FriendInsectGreetDialog CreateObject(Transform transform){
        return ObjectUtil.CreateObjectFromPath<FriendInsectGreetDialog>("Prefabs/Game/Friend/FriendInsectGreetDialog", transform);
    }

    /// <summary>
    /// Nothing runs until Initialize has created the insect image.
    /// </summary>
    public void Update(){
        // 虫を作っていない場合はスキップ
        if(insectImage == null){
            return;
        }

        time += Time.deltaTime;
        insectImage.UpdateWalkingAnimation(time); 
    }
    
    public void Initialize(FriendUserFarmInsectModel friendUserFarmInsectModel){
        this.friendUserFarmInsectModel = friendUserFarmInsectModel;

        string message = "「<strong1><USER_NAME></strong1>」が育ててる、\n\n<strong1>" + friendUserFarmInsectModel.insectGrowth.insect.name + "</strong1>\n\nが遊びに来てくれたよ！";
        // The <USER_NAME> tag is replaced with the friend's user name.
        message = StoryUtil.ReplaceMessageTag(message, friendUserFarmInsectModel.userName);
        messageText.text = message;
        
        // Builds and scales the insect under its group object; once this is set, Update starts
        // animating it.
        this.insectImage = InsectUtil.CreateAndAdjustInsectImage(
            this.friendUserFarmInsectModel.insectGrowth, 
            insectImageGroupObj, 
            FriendInsectGreetDialog.INSECT_IMAGE_WIDTH, 
            InsectUtil.GetFriendUserFarmInsectScale(this.friendUserFarmInsectModel),
            200.0f
        );

        UpdateGreetButton();

        this.balloonImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// The button, its label and the greeted text all follow isGreeted, so exactly one of the two
    /// texts is visible.
    /// </summary>
    public void UpdateGreetButton(){
        greetButton.interactable = !friendUserFarmInsectModel.isGreeted;
        greetButtonText.gameObject.SetActive(!friendUserFarmInsectModel.isGreeted);
        greetedText.gameObject.SetActive(friendUserFarmInsectModel.isGreeted);
    }

    /// <summary>
    /// Stores the reward and user for ShowRewardDialog, which runs after the balloon animation.
    /// </summary>
    public void StartGreetAnimation(RewardModel rewardModel, UserModel afterUserModel){
        this.rewardModel = rewardModel;
        this.afterUserModel = afterUserModel;

        CommonUIUtil.InvokeAction(this, StartBalloonImageAnimation, 0.5f);
    }

    /// <summary>
    /// The balloon starts at scale 0 and bounces to 1 over 0.3 s. iTween calls
    /// OnCompleteBalloonImageAnimation on this object by name, so that method must keep its name.
    /// </summary>
    public void StartBalloonImageAnimation(){
        this.balloonImage.gameObject.SetActive(true);
        this.balloonImage.transform.localScale = new Vector2(0.0f, 0.0f);
        Singleton<SoundManager>.I.PlaySE(SoundManager.SE.get_item, false, 0.0f);

        iTween.ScaleTo(this.balloonImage.gameObject, iTween.Hash(
            "x", 1.0f,
            "y", 1.0f,
            "time", 0.3f,
            "easetype", iTween.EaseType.easeInOutBounce,
            "oncomplete", "OnCompleteBalloonImageAnimation",
            "oncompletetarget", this.gameObject
        ));
    }

    public void OnCompleteBalloonImageAnimation(){
        CommonUIUtil.InvokeAction(this, ShowRewardDialog, 1.0f);
    }

    /// <summary>
    /// Coins are added with rewardModel.num and afterUserModel only when the reward dialog closes.
    /// The model is then marked greeted, so the refreshed button is locked.
    /// </summary>
    private void ShowRewardDialog(){
        CommonUIUtil.OpenGetRewardDialogWithReward(rewardModel, transform, () => {
            this.balloonImage.gameObject.SetActive(false);

            Singleton<GameDataManager>.I.userHeaderInfo.AddCoin(rewardModel.num, this.afterUserModel);
            friendUserFarmInsectModel.isGreeted = true;
            UpdateGreetButton();
        });
    }

    public void OnClickCloseButton(){
        CloseDialog();
    }

    public void OnClickGreetButton(){
        onGreet?.Invoke(friendUserFarmInsectModel);
    }
}
