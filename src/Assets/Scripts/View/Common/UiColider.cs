/*
 * Turns raw pointer events on a UI image into click and horizontal flick callbacks. OnPointerDown
 * records the position and the wall-clock time. The first pointer-up or pointer-exit that follows
 * classifies the gesture, plays a sound and fires the matching action. isPress is then cleared, so
 * the other event is ignored. While disabled, all three handlers return at once.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UiColider : MonoBehaviour,
	IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {
	const float FLICK_MAX_TIMESPAN = 0.5f;
	const float FLICK_DISTANCE = 30f;
	const float CLICK_DISTANCE = 10f;

	[SerializeField]
	Image uiColider;

	Vector2 startPos;
	public System.Action onClick;
	public System.Action onFlickRight;
	public System.Action onFlickLeft;

	public enum USER_OPERATION_TYPE
	{
		NONE,
		FLICK_RIGHT,
		FLICK_LEFT,
		CLICK,
	}

	bool isPress = false;
	bool isColiderEnabled = true;

	DateTime pointerDownTime;

	public void Initialize () {
		SetColiderEnabled (true);
	}

	public void SetColiderEnabled(bool enabled) {
		this.isColiderEnabled = enabled;
	}

	/// <summary>
	/// Gestures longer than 0.5 seconds give NONE. Only horizontal travel decides a flick: down at
	/// (100,200) and up at (140,400) gives w = 40 &gt; 30, so FLICK_RIGHT despite the vertical
	/// move. A click needs both |w| and |h| under 10 pixels, and anything in between is NONE.
	/// </summary>
	USER_OPERATION_TYPE GetOperation(Vector2 startPos, Vector2 endPos) {
		TimeSpan span = DateTime.Now - pointerDownTime;
		if (FLICK_MAX_TIMESPAN < span.TotalSeconds) {
			return USER_OPERATION_TYPE.NONE;
		}

		float w = endPos.x - startPos.x;
		float h = endPos.y - startPos.y;

		if (FLICK_DISTANCE < w) {
			return USER_OPERATION_TYPE.FLICK_RIGHT;
		}

		if (w < -FLICK_DISTANCE) {
			return USER_OPERATION_TYPE.FLICK_LEFT;
		}
		
		if (Mathf.Abs (w) < CLICK_DISTANCE && Mathf.Abs (h) < CLICK_DISTANCE) {
			return USER_OPERATION_TYPE.CLICK;
		}

		return USER_OPERATION_TYPE.NONE;
	}

	void CheckOperation(Vector2 endPos, bool isExit) {
		if (isPress == false) {
			return;
		}

		switch (GetOperation (startPos, endPos)) {
			case USER_OPERATION_TYPE.FLICK_RIGHT:
			Singleton<SoundManager>.I.PlaySE (SoundManager.SE.common_close);
				if (onFlickRight != null) {
					onFlickRight ();
				}
				break;

			case USER_OPERATION_TYPE.FLICK_LEFT:
			Singleton<SoundManager>.I.PlaySE (SoundManager.SE.common_close);
				if (onFlickLeft != null) {
					onFlickLeft ();
				}
				break;

			case USER_OPERATION_TYPE.CLICK:
				// A click that ends by leaving the image is swallowed with no sound, whereas
				// flicks fire on exit too.
				if (isExit == false) {
					Singleton<SoundManager>.I.PlaySE (SoundManager.SE.common_click);
					if (onClick != null) {
						onClick ();
					}
				}
				break;
			default:
				break;
		}

		isPress = false;
	}

	public void OnPointerDown (PointerEventData ped)
	{
		if( isColiderEnabled == false ) {
			return;
		}

		this.isPress = true;
		this.startPos = ped.position;
		this.pointerDownTime = DateTime.Now;
	}

	public void OnPointerUp (PointerEventData ped)
	{
		if( isColiderEnabled == false ) {
			return;
		}

		CheckOperation (ped.position, false);
	}

	public void OnPointerExit (PointerEventData ped)
	{
		if (isColiderEnabled == false) {
			return;
		}

		CheckOperation (ped.position, true);
	}
}
