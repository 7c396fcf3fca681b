/*
 * Yes/no dialog that records which button was pressed, runs the matching callback only after the
 * close animation ends, and then destroys itself.
 */
using UnityEngine;
using System;
using TMPro;

public class ConfirmDialog : Dialog {
	[SerializeField]
	TextMeshProUGUI messageText;

	/// <summary>
	/// Defaults to false, so a close reached without either button press runs onClickNo.
	/// </summary>
	bool isYes;

	public Action onClickYes;
	public Action onClickNo;
	
	public static ConfirmDialog CreateObject( Transform transform ) {
		return ObjectUtil.CreateObjectFromPath<ConfirmDialog> ( "Prefabs/Common/ConfirmDialog", transform );
	}

	public void Initialize( string message ) {
		messageText.text = message;
	}

	public void OnClickYesButton() {
		isYes = true;
		CloseDialog ();
	}

	public void OnClickNoButton() {
		isYes = false;
		CloseDialog ();
	}

	public override void OnCloseAnimationFinish() {
		if (isYes) {
			if (onClickYes != null) {
				onClickYes ();
			}
		} else {
			if( onClickNo != null ) {
				onClickNo();
			}
		}

		Destroy (this.gameObject);
	}
}
