/*
 * Review-request dialog adding a title to ConfirmDialog: CreateObject loads its prefab under a
 * parent, then Initialize sets a random title and passes the app-name request message to the base
 * Initialize.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

// レビューのお願い(はい/いいえはConfirmDialogと同じ)
public class AppReviewDialog : ConfirmDialog
{
    [SerializeField]
    private TextMeshProUGUI titleText;

    public static new AppReviewDialog CreateObject(Transform transform)
    {
        return ObjectUtil.CreateObjectFromPath<AppReviewDialog>("Prefabs/Game/AppReviewDialog", transform);
    }

    public void Initialize(List<string> appReviewStrings)
    {
        // Integer Random.Range excludes its upper bound, so the index runs 0 to Count-1; an empty
        // list leaves the title blank.
        titleText.text = appReviewStrings.Count > 0 ? appReviewStrings[UnityEngine.Random.Range(0, appReviewStrings.Count)] : string.Empty;
        Initialize(string.Format(StringDef.TextId.MESSAGE_REVIEW_REQUEST.GetString(), Singleton<GlobalGameData>.I.appSettings.appName));
    }
}
