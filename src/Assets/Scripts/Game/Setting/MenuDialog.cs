/*
 * The settings menu. It shows the app version and shows the restore controls only on OS types that
 * support restore. Buttons open web pages, sharing, a support mail draft and the
 * change-account-code dialog. Restore and get-code taps go to callbacks set by the caller.
 * SetUserLoginAccountModel only has an effect after the change-account-code dialog has been opened
 * from this menu.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuDialog : Dialog
{
    [SerializeField]
    private Button restoreButton;

    [SerializeField]
    private TextMeshProUGUI restoreDescriptionText;

    [SerializeField]
    private TextMeshProUGUI versionText;

    private ChangeAccountCodeDialog changeAccountCodeDialog;

    public Action onClickRestore;

    public Action onClickGetCode;

    public static MenuDialog CreateObject(Transform transform)
    {
        return ObjectUtil.CreateObjectFromPath<MenuDialog>("Prefabs/Game/MenuDialog", transform);
    }

    public void Initialize()
    {
        versionText.text = StringDef.TextId.TEXT_VERSION.GetString() + ": 1.1.0";
        // The same flag shows or hides both the restore button and its description.
        bool flag = OsType.GetType().CanRestore();
        restoreButton.gameObject.SetActive(flag);
        restoreDescriptionText.gameObject.SetActive(flag);
    }

    /// <summary>
    /// This is ignored while changeAccountCodeDialog is null, which is the case before the player
    /// first taps the change-account-code button.
    /// </summary>
    public void SetUserLoginAccountModel(UserLoginAccountModel userLoginAccountModel)
    {
        if (changeAccountCodeDialog != null)
        {
            changeAccountCodeDialog.SetUserLoginAccountModel(userLoginAccountModel);
        }
    }

    public void OpenMailer()
    {
        // The current UTC Unix time goes into the subject, so each draft gets a distinct subject.
        long time = DateUtil.ToUnixTimeFromDateTime(DateTime.UtcNow);
        string text = Singleton<GlobalGameData>.I.appSettings.appName + " に関するお問い合わせ : " + time;
        string deviceModel = SystemInfo.deviceModel;
        string text2 = "\n\n---------以下の内容はそのまま送信ください---------\n\n";
        text2 += "Version  : 1.1.0\n";
        text2 = text2 + "Device   : " + deviceModel + "\n";
        text2 = text2 + "OS       : " + SystemInfo.operatingSystem + "\n";
        text2 = text2 + "Language : " + Application.systemLanguage.ToString() + "\n";
        text2 = text2 + Singleton<GlobalGameData>.I.user.id + "\n";
        // Both parts are percent-encoded so that spaces, newlines and Japanese text survive inside
        // the mailto URL. For example, a space becomes %20 and a newline becomes %0A.
        text2 = Uri.EscapeDataString(text2);
        text = Uri.EscapeDataString(text);
        Application.OpenURL("mailto:support@inquiry.example?subject=" + text + "&body=" + text2);
    }

    /// <summary>
    /// The new dialog is opened right away. Its get-code tap goes to this menu's onClickGetCode
    /// when one is set.
    /// </summary>
    private ChangeAccountCodeDialog CreateChangeAccountCodeDialog()
    {
        ChangeAccountCodeDialog component = ChangeAccountCodeDialog.CreateObject(base.transform);
        component.Initialize();
        component.OpenDialog();
        component.onClickGetCode = delegate
        {
            if (onClickGetCode != null)
            {
                onClickGetCode();
            }
        };
        return component;
    }

    public void OnClickCloseButton()
    {
        CloseDialog();
    }

    public void OnClickNoticeButton()
    {
        CommonUIUtil.OpenWebviewDialog(WebViewPathType.TYPE.NOTICES.GetUrl(), base.transform);
    }

    public void OnClickBlogButton()
    {
        Application.OpenURL(Singleton<GlobalGameData>.I.appSettings.blogUrl);
    }

    public void OnClickShareButton()
    {
        string shareMessage = GetShareMessage();
        string shareUrl = Singleton<GlobalGameData>.I.appSettings.shareUrl;
        SocialConnector.SocialConnector.Share(shareMessage, shareUrl);
    }

    private string GetShareMessage()
    {
        // The share text is the app description followed by the app name in Japanese corner
        // brackets.
        return Singleton<GlobalGameData>.I.appSettings.appDescription + "「" + Singleton<GlobalGameData>.I.appSettings.appName + "」";
    }

    public void OnClickTermsButton()
    {
        CommonUIUtil.OpenWebviewDialog(WebViewPathType.TYPE.TERMS.GetUrl(), base.transform);
    }

    public void OnClickTokusyoButton()
    {
        CommonUIUtil.OpenWebviewDialog(WebViewPathType.TYPE.TOKUSYO.GetUrl(), base.transform);
    }

    public void OnClickPrivacyButton()
    {
        CommonUIUtil.OpenWebviewDialog(WebViewPathType.TYPE.PRIVACY.GetUrl(), base.transform);
    }

    public void OnClickInquiryButton()
    {
        OpenMailer();
    }

    /// <summary>
    /// Each tap creates a new dialog and overwrites the stored reference, so
    /// SetUserLoginAccountModel only reaches the most recent one.
    /// </summary>
    public void OnClickChangeAccountCodeButton()
    {
        changeAccountCodeDialog = CreateChangeAccountCodeDialog();
    }

    public void OnClickRestoreButton()
    {
        if (onClickRestore != null)
        {
            onClickRestore();
        }
    }
}
