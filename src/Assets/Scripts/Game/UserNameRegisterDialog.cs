/*
 * Asks for a user name. An empty entry gets an error dialog. Any other entry goes to
 * onClickOkButton, and this dialog does not close itself.
 */
using System;
using TMPro;
using UnityEngine;

public class UserNameRegisterDialog : Dialog
{
    [SerializeField]
    private TMP_InputField userNameInputField;

    public Action<string> onClickOkButton;

    public static UserNameRegisterDialog CreateObject(Transform transform)
    {
        return ObjectUtil.CreateObjectFromPath<UserNameRegisterDialog>("Prefabs/Game/UserNameRegisterDialog", transform);
    }

    public void Initialize()
    {
    }

    public void OnClickTermsButton()
    {
        CommonUIUtil.OpenWebviewDialog(WebViewPathType.TYPE.TERMS.GetUrl(), base.transform);
    }

    public void OnClickOkButton()
    {
        string text = userNameInputField.text;
        // Only null or empty text is rejected. A name made only of spaces passes through to the
        // callback.
        if (string.IsNullOrEmpty(text))
        {
            CommonUIUtil.OpenCommonDialog(StringDef.TextId.ERROR_INPUT_NAME.GetString(), base.transform, delegate
            {
            });
        }
        else if (onClickOkButton != null)
        {
            onClickOkButton(text);
        }
    }
}
