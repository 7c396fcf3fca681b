/*
 * Grows the dialog's background from zero scale to open it and shrinks it back to close it,
 * running the matching callback when each animation ends. Closing also destroys the dialog object.
 */
using UnityEngine;
using System;

public class Dialog : MonoBehaviour {
	const float OPEN_ANIMATION_TIME = 0.3f;
	const float CLOSE_ANIMATION_TIME = 0.2f;

	[SerializeField]
	protected GameObject dialogBgObj;

	public Action onClickOpen;
	public Action onClickClose;

	public void OpenDialog() {
		// The scale is reset first so that the open tween always grows from nothing, whatever the
		// current scale is.
		dialogBgObj.transform.localScale = new Vector2 (0, 0);
		iTween.ScaleTo (dialogBgObj, iTween.Hash ("x", 1f, "y", 1f, 
			"time", OPEN_ANIMATION_TIME, 
			"easetype", iTween.EaseType.easeInOutBack,
			"oncomplete", "OnOpenAnimationFinish", "oncompletetarget", this.gameObject));
	}

	public void CloseDialog() {
		iTween.ScaleTo (dialogBgObj, iTween.Hash ("x", 0f, "y", 0f, 
			"time", CLOSE_ANIMATION_TIME, 
			"easetype", iTween.EaseType.linear,
			"oncomplete", "OnCloseAnimationFinish", "oncompletetarget", this.gameObject));
	}

	/// <summary>
	/// iTween's oncomplete reaches this method by its name on this object, so renaming it breaks
	/// the callback.
	/// </summary>
	public virtual void OnOpenAnimationFinish() {
		if (onClickOpen != null) {
			onClickOpen ();
		}
	}

	public virtual void OnCloseAnimationFinish() {
		if (onClickClose != null) {
			onClickClose ();
		}

		Destroy (this.gameObject);
	}
}
