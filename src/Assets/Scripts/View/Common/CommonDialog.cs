/*
 * Message dialog whose OK button runs the optional onClickOk callback first and only then starts
 * closing through the base Dialog.
 */
using UnityEngine;
using System;
using TMPro;

public class CommonDialog : Dialog {
	[SerializeField]
	TextMeshProUGUI messageText;

	public Action onClickOk;

	public static CommonDialog CreateObject( Transform transform ) {
		return ObjectUtil.CreateObjectFromPath<CommonDialog> ( "Prefabs/Common/CommonDialog", transform );
	}

	public void Initialize( string message ) {
		messageText.text = message;
	}

	public void OnClickOkButton() {
		if (onClickOk != null) {
			onClickOk ();
		}

		CloseDialog ();
	}
}
