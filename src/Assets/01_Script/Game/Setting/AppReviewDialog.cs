using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

// レビューのお願い
public class AppReviewDialog : Dialog
{
    [SerializeField]
    private TextMeshProUGUI titleText;

    [SerializeField]
    private TextMeshProUGUI messageText;

    private bool isYes;

    public Action onClickYes;
    public Action onClickNo;

    public static AppReviewDialog CreateObject(Transform transform)
    {
        return ObjectUtil.CreateObjectFromPath<AppReviewDialog>("Prefabs/Game/AppReviewDialog", transform);
    }

    public void Initialize(List<string> appReviewStrings)
    {
        titleText.text = appReviewStrings.Count > 0 ? appReviewStrings[UnityEngine.Random.Range(0, appReviewStrings.Count)] : string.Empty;
        messageText.text = string.Format(StringDef.TextId.MESSAGE_REVIEW_REQUEST.GetString(), Singleton<GlobalGameData>.I.appSettings.appName);
    }

    public void OnClickYesButton()
    {
        isYes = true;
        CloseDialog();
    }

    public void OnClickNoButton()
    {
        isYes = false;
        CloseDialog();
    }

    public override void OnCloseAnimationFinish()
    {
        if (isYes)
        {
            if (onClickYes != null)
            {
                onClickYes();
            }
        }
        else
        {
            if (onClickNo != null)
            {
                onClickNo();
            }
        }

        Destroy(this.gameObject);
    }
}
