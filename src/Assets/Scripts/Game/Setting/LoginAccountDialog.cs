/*
 * Collects a login ID and passcode for account transfer. CreateObject loads the prefab, Initialize
 * clears both fields, and the send button hands both strings to onClickSendButton, or does nothing
 * without a subscriber.
 */
using System;
using TMPro;
using UnityEngine;

// 引き継ぎコードでのログイン
public class LoginAccountDialog : Dialog
{
    [SerializeField]
    private TMP_InputField loginIdInputField;

    [SerializeField]
    private TMP_InputField passcodeInputField;

    public Action<string, string> onClickSendButton;

    public static LoginAccountDialog CreateObject(Transform transform)
    {
        return ObjectUtil.CreateObjectFromPath<LoginAccountDialog>("Prefabs/Common/LoginAccountDialog", transform);
    }

    public void Initialize()
    {
        loginIdInputField.text = string.Empty;
        passcodeInputField.text = string.Empty;
    }

    public void OnClickSendButton()
    {
        string loginId = loginIdInputField.text;
        string passcode = passcodeInputField.text;
        // Either field empty opens the common input-error dialog under this dialog and stops;
        // whitespace-only text passes this check.
        if (string.IsNullOrEmpty(loginId) || string.IsNullOrEmpty(passcode))
        {
            CommonUIUtil.OpenCommonDialog(StringDef.TextId.ERROR_INPUT_COMMON.GetString(), transform);
            return;
        }

        if (onClickSendButton != null)
        {
            onClickSendButton(loginId, passcode);
        }
    }

    public void OnClickCloseButton()
    {
        CloseDialog();
    }
}
