/*
 * Shows the account-transfer login ID, passcode and expiry. After CreateObject, Initialize puts
 * the unknown-value text in the ID and passcode and blanks the date; SetUserLoginAccountModel
 * later replaces them with a model's values, the expiry formatted into the localized template. The
 * get-code button only raises onClickGetCode, leaving any request to whoever set it, and closing
 * goes through Dialog's CloseDialog.
 */
using System;
using TMPro;
using UnityEngine;

// 引き継ぎコードの表示
public class ChangeAccountCodeDialog : Dialog
{
    [SerializeField]
    private TextMeshProUGUI loginIdText;

    [SerializeField]
    private TextMeshProUGUI passcodeText;

    [SerializeField]
    private TextMeshProUGUI limitDateText;

    public Action onClickGetCode;

    public static ChangeAccountCodeDialog CreateObject(Transform transform)
    {
        return ObjectUtil.CreateObjectFromPath<ChangeAccountCodeDialog>("Prefabs/Game/ChangeAccountCodeDialog", transform);
    }

    public void Initialize()
    {
        loginIdText.text = StringDef.TextId.TEXT_VALUE_UNKNOWN.GetString();
        passcodeText.text = StringDef.TextId.TEXT_VALUE_UNKNOWN.GetString();
        limitDateText.text = string.Empty;
    }

    public void SetUserLoginAccountModel(UserLoginAccountModel userLoginAccountModel)
    {
        loginIdText.text = userLoginAccountModel.loginId;
        passcodeText.text = userLoginAccountModel.passcode;
        limitDateText.text = string.Format(StringDef.TextId.TEXT_CHANGE_ACCOUNT_LIMIT_DATE.GetString(), userLoginAccountModel.limitDateString);
    }

    public void OnClickGetCodeButton()
    {
        // With no subscriber the tap does nothing instead of throwing.
        if (onClickGetCode != null)
        {
            onClickGetCode();
        }
    }

    public void OnClickCloseButton()
    {
        CloseDialog();
    }
}
