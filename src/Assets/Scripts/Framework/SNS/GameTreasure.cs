/*
 * Shows a rewarded video ad behind a treasure button and reports how each showing ended.
 * Initialize starts the ad service and hides the button. Update then reveals the button once
 * movies are allowed, the tutorial is complete, the user has a farm insect and the placement is
 * ready. A button click is passed on through onClickTreasure, ShowAd plays the placement, and
 * OnShowAd turns the result into one onCompleteAd call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;

public class GameTreasure : MonoBehaviour
{
    private const string PLACEMENT_ID = "rewardedVideo";
    [SerializeField] private Button treasureButton;
    public Action onClickTreasure;

    // 動画広告の完了時に呼ばれる
    public Action<bool, bool> onCompleteAd;

    public void Update()
    {
        // インターネット接続ができず、初期化完了できていない場合はボタンを表示させない
        if (!Singleton<GameDataManager>.I.gameAllResponse.canUseMovie) {
            return;
        }

        // チュートリアル中は広告を表示させない
        if (!TutorialLogic.IsCompleteTutorial()) {
            return;
        }

        // 最初の幼虫をゲットしていない段階→ユーザー個別の情報がnull
        if (!(FarmUtil.IsExistUserFarmInsect(Singleton<GameDataManager>.I.userFarmInsectModel))) {
            return;
        }

        // Update only ever switches the button on; once shown, it stays visible here even if a
        // check above later fails or the placement stops being ready.
        if (!(treasureButton.gameObject.activeSelf) && (IsReady())) {
            treasureButton.gameObject.SetActive(true);
        }
    }

    public void Initialize()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        // The button starts hidden so that Update can reveal it only after an ad is ready.
        treasureButton.gameObject.SetActive(false);
    }

    public bool IsReady()
    {
        bool isReady = Advertisement.IsReady(PLACEMENT_ID);
        return isReady;
    }

    public void ShowAd()
    {
        ShowOptions option = new ShowOptions();
        option.resultCallback = OnShowAd;
        Advertisement.Show(PLACEMENT_ID, option);
    }

    /// <summary>
    /// Finished maps to (true, false), Skipped to (false, false) and Failed to (false, true), so
    /// the first flag means fully watched and the second means failed; any other result invokes
    /// nothing.
    /// </summary>
    void OnShowAd(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                if (onCompleteAd != null) {
                    onCompleteAd(true, false);
                } 
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                if (onCompleteAd != null) {
                    onCompleteAd(false, false);
                }
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                if (onCompleteAd != null) {
                    onCompleteAd(false, true);
                }
                break;
        }
    }

    public void OnClickTreasureButton()
    {
        if (onClickTreasure != null) {
            onClickTreasure();
        }
    }
}
