/*
 * Shows the state of a present feed that can be received after a waiting time: a not-waiting text,
 * a countdown, or a receive button with a blinking text. Initialize stores the duration and picks
 * the status from the user's canReceiveFeedItem flag and the seconds since feedReceivedTimestamp.
 * While waiting, Update recomputes the countdown each frame and switches to the button once the
 * duration has passed. Pressing the button only raises onFeedReceive; the status is judged again
 * only when ResetFeedDisplay is called.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;

public class FeedReceiveButton : MonoBehaviour {
    /// <summary>
    /// WAINTING is the countdown state, the only one in which Update does work.
    /// </summary>
    public enum FEED_STATUS {
        NOT_WAITING = 1,
        WAINTING = 2,
        CAN_RECEIVE = 3
    }

    [SerializeField] private Image feedItemImage;
    [SerializeField] private TextMeshProUGUI remainTimeText;
    [SerializeField] private TextMeshProUGUI notWaitingText;
    [SerializeField] private Button recieveButton;
    [SerializeField] private TextMeshProUGUI getText;
    
    public Action onFeedReceive;
    
    /// <summary>
    /// The waiting time in seconds, compared with elapsed Unix time.
    /// </summary>
    private int presentFeedDuration;
    private bool isInitialized = false;
    private FEED_STATUS feedStatus;

    private float time = 0.0f;

    /// <summary>
    /// Does nothing before Initialize or outside WAINTING, so here the status can only move from
    /// waiting to receivable.
    /// </summary>
    private void Update(){
        // 初期化前はスキップ
        if(!isInitialized){
            return;
        }
        
        if(feedStatus != FEED_STATUS.WAINTING){
            return;
        }

        bool canReceive = UpdateRemainTime();
        if(canReceive){
            feedStatus = FEED_STATUS.CAN_RECEIVE;
            UpdateFeedDisplayForStatus();
        }
    }

    /// <summary>
    /// Elapsed time is now minus the stored feedReceivedTimestamp, both as Unix time. Refreshes the
    /// countdown text and returns whether the duration has passed.
    /// </summary>
    private bool UpdateRemainTime(){
        long now = DateUtil.ToUnixTimeFromDateTime(DateTime.UtcNow);
        long elapsedTime = now - Singleton<GlobalGameData>.I.user.feedReceivedTimestamp;

        remainTimeText.text = GetRemainTimeString(elapsedTime);

        return CanReceive(elapsedTime);
    }

    /// <summary>
    /// Tweens the get text's alpha from 0 to 1 over 0.5 s and back in a loop; iTween calls
    /// OnUpdatedGetTextAnimation by name with each value.
    /// </summary>
    private void StartGetTextAnimation(){
        getText.SetAlpha(0.0f);

        iTween.ValueTo(getText.gameObject, iTween.Hash(
            "from", 0.0f,
            "to", 1.0f,
            "time", 0.5f,
            "loopType", "pingpong",
            "easetype", iTween.EaseType.linear,
            "onupdate", "OnUpdatedGetTextAnimation",
            "onupdatetarget", this.gameObject
        ));
    }

    private void OnUpdatedGetTextAnimation(float alpha){
        getText.SetAlpha(alpha);
    }

    /// <summary>
    /// Also true when elapsed equals the duration exactly, e.g. a duration of 3600 with 3600
    /// elapsed.
    /// </summary>
    private bool CanReceive(long elapsedTime){
        return presentFeedDuration <= elapsedTime;
    }

    /// <summary>
    /// Splits the remaining seconds into hours, minutes and seconds. For a duration of 7200 with
    /// 3000 elapsed, 4200 remain: 1 hour leaves 600, which is 10 minutes and 0 seconds, shown as
    /// 01:10:00.
    /// </summary>
    private string GetRemainTimeString(long elapsedTime){
        long remainSecond = presentFeedDuration - elapsedTime;
        
        int hour = remainSecond != 0 ? (int)(remainSecond / 3600) : 0;
        remainSecond = remainSecond - (3600 * hour);

        int minute = remainSecond != 0 ? (int)(remainSecond / 60) : 0;
        remainSecond = remainSecond - (60 * minute);

        int left = (int)remainSecond;

        string remainTimeText = String.Format("あと\n{0:00}:{1:00}:{2:00}", hour, minute, left);
        return remainTimeText;
    }

    public void Initialize(int presentFeedDuration, int presentFeedItemId){
        this.presentFeedDuration = presentFeedDuration;
        this.isInitialized = true;

        this.feedItemImage.sprite = ItemUtil.GetFeedItemSpriteForItemId(presentFeedItemId);
        ResetFeedDisplay();
    }

    public void ResetFeedDisplay(){
        this.feedStatus = JudgeFeedStatus();
        this.UpdateFeedDisplayForStatus();
    }

    /// <summary>
    /// When the canReceiveFeedItem flag is off, the time is not checked at all.
    /// </summary>
    private FEED_STATUS JudgeFeedStatus(){
        // 受け取り待ち表示チェック
        if(!Singleton<GlobalGameData>.I.user.canReceiveFeedItem){
            return FEED_STATUS.NOT_WAITING;
        }
        
        long now = DateUtil.ToUnixTimeFromDateTime(DateTime.UtcNow);
        long elapsedTime = now - Singleton<GlobalGameData>.I.user.feedReceivedTimestamp;

        return CanReceive(elapsedTime) ? FEED_STATUS.CAN_RECEIVE : FEED_STATUS.WAINTING;
    }

    /// <summary>
    /// Hides all three parts, then shows the one for the status. The waiting case fills in the
    /// countdown at once instead of waiting for the next Update.
    /// </summary>
    private void UpdateFeedDisplayForStatus(){
        remainTimeText.gameObject.SetActive(false);
        recieveButton.gameObject.SetActive(false);
        notWaitingText.gameObject.SetActive(false);

        switch(feedStatus){
            case FEED_STATUS.NOT_WAITING:
                notWaitingText.gameObject.SetActive(true);
            break;
            case FEED_STATUS.WAINTING:
                remainTimeText.gameObject.SetActive(true);

                UpdateRemainTime();
            break;
            case FEED_STATUS.CAN_RECEIVE:
                recieveButton.gameObject.SetActive(true);

                StartGetTextAnimation();
            break;
            default:
            break;
        }
    }

    public void OnClickReceiveButton(){
        this.onFeedReceive?.Invoke();
    }
}
