/*
 * Fills the header for the farm's current insect: name, growth icon, level, heart count, and a
 * size readout with a progress gauge. UpdateUserFarmInsect caches the insect model from
 * GameDataManager and rebuilds the labels and growth icon. It runs on Initialize and should run
 * again whenever the insect changes. While an insect exists, Update recomputes growth progress
 * every frame from elapsed time and the feed state. It clamps that progress to 1, draws it as
 * length and gauge fill, and raises onGrowthForLevelUp once progress is full.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameHeaderInsectInfo : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI insectNameText;

    [SerializeField]
    private GameObject growthGameObj;

    [SerializeField]
    private TextMeshProUGUI growthLevelText;

    [SerializeField]
    private TextMeshProUGUI sizeText;

    [SerializeField]
    private Image sizeGageImage;

    [SerializeField]
    private TextMeshProUGUI heartText;

    private InsectGrowthView insectGrowthView;

    private UserFarmInsectModel userFarmInsectModel;

    public Action onGrowthForLevelUp;

    public void Update()
    {
        if (!FarmUtil.IsExistUserFarmInsect(userFarmInsectModel))
        {
            return;
        }

        UpdateSize();
    }

    public void Initialize()
    {
        UpdateUserFarmInsect();
    }

    public void UpdateUserFarmInsect()
    {
        userFarmInsectModel = Singleton<GameDataManager>.I.userFarmInsectModel;

        // The previous growth icon is destroyed first so that repeated refreshes do not stack
        // icons under growthGameObj.
        if (insectGrowthView != null)
        {
            Destroy(insectGrowthView.gameObject);
        }

        if (FarmUtil.IsExistUserFarmInsect(userFarmInsectModel))
        {
            insectNameText.text = userFarmInsectModel.insectGrowth.insect.name;
            InsectGrowthType.TYPE insectGrowthType = InsectGrowthType.GetType(userFarmInsectModel.insectGrowth.growth);
            insectGrowthView = CreateInsectGrowthView(insectGrowthType);

            if (InsectUtil.CanLevel(userFarmInsectModel))
            {
                growthLevelText.text = userFarmInsectModel.level + " / " + userFarmInsectModel.insectGrowth.maxLevel;
            }
            else
            {
                growthLevelText.text = "MAX";
            }

            heartText.text = userFarmInsectModel.heart.ToString();
        }
        else
        {
            insectNameText.text = "-";
            growthLevelText.text = "-";
            heartText.text = string.Empty;
            sizeText.text = string.Empty;
            sizeGageImage.fillAmount = 0.0f;
        }
    }

    public void UpdateSize()
    {
        InsectGrowthModel insectGrowthModel = userFarmInsectModel.insectGrowth;
        // All times are converted to milliseconds. Progress is the insect's stored elapsed time
        // plus the extra growth earned while fed, measured against needTimeForLevelUp.
        long ellapsedMilliSec = userFarmInsectModel.elapsedSeconds * 1000;
        float needTimeForLevelUpMilliSec = insectGrowthModel.needTimeForLevelUp * 1000;

        long secondForNow = DateUtil.ToUnixTimeMillisecondsFromDateTime(DateTime.UtcNow);
        long feedTimeMilliSec = Singleton<GameDataManager>.I.userFarmStatusModel.feedTime * 1000;
        long feedStartTimeMilliSec = userFarmInsectModel.feedStartTime * 1000;

        long elapsedForMSec = secondForNow - feedTimeMilliSec;
        float srawRate = Singleton<GameDataManager>.I.userFarmStatusModel.feedItem.sizeIncreaseSpeed / 100f;
        float useFoodTime = Singleton<GameDataManager>.I.userFarmStatusModel.feedItem.effectTime * 60 * 1000;

        // Take effectTime 10 (600000 ms), feedTime 1000 s, feedStartTime 1100 s, now 2000 s and
        // sizeIncreaseSpeed 150 (rate 1.5). Here 1000000 ms have passed since feeding, which is
        // past the feed's duration. The feed's duration minus the 100000 ms offset, times 1.5,
        // adds 750000 ms. Before expiry, the time since feedStartTime times the rate is added
        // instead.
        if (useFoodTime < elapsedForMSec)
        {
            float growthSize = (useFoodTime - (feedStartTimeMilliSec - feedTimeMilliSec)) * srawRate;
            UpdateSize(ellapsedMilliSec + growthSize, needTimeForLevelUpMilliSec);
        }
        else
        {
            float elapsedForFeedStart = (secondForNow - feedStartTimeMilliSec) * srawRate;
            UpdateSize(ellapsedMilliSec + elapsedForFeedStart, needTimeForLevelUpMilliSec);
        }
    }

    public void UpdateSize(float value, float needTimeForLevelUp)
    {
        // Progress is capped at 1 but has no lower bound.
        float elapsedRate = value / needTimeForLevelUp;

        if (1.0f <= elapsedRate)
        {
            elapsedRate = 1.0f;
        }

        SetSize(elapsedRate);
        NotifyLevelUp(elapsedRate);
    }

    public void NotifyLevelUp(float elapsedRate)
    {
        // This is reached every frame through Update. The callback therefore keeps firing while
        // progress is full and the insect can still level, until the model changes.
        if (!InsectUtil.CanLevel(userFarmInsectModel))
        {
            return;
        }

        if (elapsedRate < 1.0f)
        {
            return;
        }

        if (onGrowthForLevelUp != null)
        {
            onGrowthForLevelUp();
        }
    }

    public void SetSize(float elapsedRate)
    {
        InsectGrowthModel insectGrowthModel = userFarmInsectModel.insectGrowth;
        // Each level covers an equal share of the min-to-max length. For example, min 10, max 20
        // and maxLevel 5 give 2 per level. Level 3 then starts at 14, and progress 0.5 shows
        // "15.0000mm". The level-1 branch yields the same value as the general formula.
        float lengthRange = insectGrowthModel.maxLength - insectGrowthModel.minLength;
        float elapsedPerLengthRange = lengthRange * (1.0f / insectGrowthModel.maxLevel);
        float preLength = userFarmInsectModel.level == 1 ?
            insectGrowthModel.minLength : insectGrowthModel.minLength + (elapsedPerLengthRange * (userFarmInsectModel.level - 1));
        float targetLength = elapsedPerLengthRange * elapsedRate;
        float length = preLength + targetLength;
        sizeText.text = string.Format("{0:0.0000}mm", length);

        // An insect that can no longer level shows an empty gauge, even though its length is still
        // drawn.
        if (InsectUtil.CanLevel(userFarmInsectModel))
        {
            sizeGageImage.fillAmount = elapsedRate;
        }
        else
        {
            sizeGageImage.fillAmount = 0.0f;
        }
    }

    private InsectGrowthView CreateInsectGrowthView(InsectGrowthType.TYPE insectGrowthType)
    {
        // The icon is shown as owned, disabled and unselected, and its click handler does nothing,
        // so it is purely a display.
        InsectGrowthView insectGrowthView = InsectGrowthView.CreateObject(growthGameObj.transform);
        insectGrowthView.Initialize(insectGrowthType, 0.8f);
        insectGrowthView.SetGot(true);
        insectGrowthView.SetEnabled(false);
        insectGrowthView.SetSelected(false);
        insectGrowthView.onClickBg = delegate (InsectGrowthType.TYPE type) { };
        return insectGrowthView;
    }
}
