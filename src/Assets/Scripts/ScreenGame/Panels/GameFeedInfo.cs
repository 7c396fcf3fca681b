/*
 * Shows how much of the currently set feed remains as a draining gauge, and shows a blinking
 * "empty" balloon once it runs out. Initialize resets the panel, starts the balloon blink and, if
 * a feed is set, shows that feed's sprite. Update then recalculates the gauge every frame from the
 * feed time in the shared user farm status. The feed button only forwards the click to onFeed.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameFeedInfo : MonoBehaviour
{
    [SerializeField]
    private Image feedImage;

    [SerializeField]
    private Image feedGageImage;

    [SerializeField]
    private Button feedButton;

    [SerializeField]
    private GameObject emptyBalloonGameObj;

    [SerializeField]
    private Image emptyBalloonImage;

    [SerializeField]
    private TextMeshProUGUI emptyText;

    public Action onFeed;

    public void Update()
    {
        if (!FarmUtil.IsSetFeed(Singleton<GameDataManager>.I.userFarmStatusModel))
        {
            return;
        }

        UpdateFeedGage();
    }

    public void UpdateFeedGage()
    {
        // The gauge falls linearly from 1 to 0 over the feed's effectTime minutes. For example,
        // effectTime 10 gives 600 seconds, so 150 seconds after feedTime the fill is 0.75. Past
        // 600 seconds the value goes negative, and Unity's Image clamps fillAmount to 0..1.
        long secondForNow = DateUtil.ToUnixTimeFromDateTime(DateTime.UtcNow);
        long elapsedForSec = secondForNow - Singleton<GameDataManager>.I.userFarmStatusModel.feedTime;
        feedGageImage.fillAmount = 1.0f - (float)elapsedForSec / (float)(Singleton<GameDataManager>.I.userFarmStatusModel.feedItem.effectTime * 60);
        emptyBalloonGameObj.SetActive(IsFeedEmpty());
    }

    public void Initialize()
    {
        feedImage.gameObject.SetActive(false);
        feedGageImage.fillAmount = 0.0f;
        StartEmptyBalloonAnimation();

        if (FarmUtil.IsSetFeed(Singleton<GameDataManager>.I.userFarmStatusModel))
        {
            feedImage.gameObject.SetActive(true);
            feedImage.sprite = ItemUtil.GetFeedItemSprite(Singleton<GameDataManager>.I.userFarmStatusModel.feedItem);
            UpdateFeedGage();
        }
    }

    public bool IsFeedEmpty()
    {
        // This reads the clamped fill, so an expired feed gives exactly 0 and counts as empty.
        return feedGageImage.fillAmount <= 0.0f;
    }

    private void StartEmptyBalloonAnimation()
    {
        // The text and balloon start fully transparent. iTween then ping-pongs a value from 0 to 1
        // every 0.7 seconds, calling OnUpdatedEmptyBalloonAnimation by name on this object.
        // Renaming that method breaks the blink.
        emptyText.SetAlpha(0.0f);
        emptyBalloonImage.SetAlpha(0.0f);
        iTween.ValueTo(emptyText.gameObject, iTween.Hash(
            "from", 0.0f,
            "to", 1.0f,
            "time", 0.7f,
            "loopType", "pingpong",
            "easetype", iTween.EaseType.linear,
            "onupdate", "OnUpdatedEmptyBalloonAnimation",
            "onupdatetarget", gameObject
        ));
    }

    private void OnUpdatedEmptyBalloonAnimation(float alpha)
    {
        emptyText.SetAlpha(alpha);
        emptyBalloonImage.SetAlpha(alpha);
    }

    public void OnClickFeedButton()
    {
        if (onFeed != null)
        {
            onFeed();
        }
    }
}
