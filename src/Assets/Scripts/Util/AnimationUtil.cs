/*
 * Holds two kinds of helpers. Pure functions turn elapsed time into a value (ping-pong, linear
 * loop, two-phase easing) for callers to evaluate each frame. Starters launch iTween tweens for
 * scale, move, blink, rise and rotation, optionally sending an oncomplete or onupdate message by
 * method name to a notify object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アニメーション関連の共通処理
/// </summary>
public class AnimationUtil
{
	/// <summary>
	/// ピンポンアニメーションの値を返す
	/// </summary>
	public static float GetPingPongValue(float currentTime, float duration, float maxValue)
	{
		// Rises linearly to maxValue over the first half of each cycle and falls back over the
		// second. For duration 2 and max 10, time 2.5 gives 0.5 into the cycle, so 5; time 3.5
		// gives 1.5, so 10 minus 5, also 5.
		float currentDuration = currentTime % duration;
		float halfDuration = duration / 2f;

		if (currentDuration < halfDuration) {
			return GetValueByDuration (currentDuration, halfDuration, maxValue);
		} else {
			float tempValue = GetValueByDuration (currentDuration - halfDuration, halfDuration, maxValue);
			return maxValue - tempValue;
		}
	}

	public static float GetValueByDuration(float currentDuration, float duration, float maxValue)
	{
		// Returns the linear fraction of maxValue, with zero elapsed returning 0 directly. For
		// example, 0.5 of 2 with max 10 gives 2.5.
		return currentDuration == 0f ? 0f : maxValue * (currentDuration/duration);
	}

	public static float GetLinearLoopAnimationRate(float time, float duration, bool isPingPong)
	{
		float currentTime = time % duration;

		// ピンポン（0 -> 1 -> 0）の場合
		if (isPingPong) {
			float halfDuration = duration / 2;
			// Rate 0 to 1 to 0 within each cycle: with duration 4, time 5 gives 1/2 = 0.5 and time
			// 7 gives (4-3)/2 = 0.5. The non-ping-pong branch gives 5 % 4 / 4 = 0.25.
			return currentTime <= halfDuration ? currentTime / halfDuration : (duration - currentTime) / halfDuration;
		}
		// 通常（0-1）
		else {
			return currentTime / duration;
		}
	}

	/// <summary>
	/// クリックアニメーションを開始する
	/// </summary>
	public static void StartClickAnimation(GameObject targetGameObj, bool isReverse = false, GameObject notifyGameObj = null, string onCompleteName = null)
	{
		float defaultScale = 1.2f;
		// Reversing negates only the x scale, mirroring horizontally, while y stays positive;
		// click uses 1.2, big click 1.5 and back 1.0.
		float scale = isReverse ? -defaultScale : defaultScale;
		ExecuteClickScaleAnimation(targetGameObj, scale, defaultScale, notifyGameObj, onCompleteName);
	}
	public static void StartBigClickAnimation(GameObject targetGameObj, bool isReverse = false, GameObject notifyGameObj = null, string onCompleteName = null)
	{
		float defaultScale = 1.5f;
		float scale = isReverse ? -defaultScale : defaultScale;
		ExecuteClickScaleAnimation(targetGameObj, scale, defaultScale, notifyGameObj, onCompleteName);
	}
	public static void StartClickBackAnimation(GameObject targetGameObj, bool isReverse = false, GameObject notifyGameObj = null, string onCompleteName = null)
	{
		float defaultScale = 1f;
		float scale = isReverse ? -defaultScale : defaultScale;
		ExecuteClickScaleAnimation(targetGameObj, scale, defaultScale, notifyGameObj, onCompleteName);
	}

	public static void ExecuteClickScaleAnimation(GameObject targetGameObj, float scaleX, float scaleY, GameObject notifyGameObj = null, string onCompleteName = null)
	{
		Hashtable hashTable = new Hashtable ();
		hashTable ["x"] = scaleX;
		hashTable ["y"] = scaleY;
		hashTable ["time"] = 0.1f;
		hashTable ["easetype"] = iTween.EaseType.linear;

		// The completion message is attached only when both a target object and a method name are
		// given.
		if (notifyGameObj != null && !string.IsNullOrEmpty (onCompleteName)) {
			hashTable ["oncomplete"] = onCompleteName;
			hashTable ["oncompletetarget"] = notifyGameObj;
		}

		iTween.ScaleTo (targetGameObj, hashTable);
	}

	public static void StartClickMoveAnimation(GameObject targetGameObj, Vector2 position, float moveX, float moveY, GameObject notifyGameObj = null, string onCompleteName = null)
	{
		// The forward move adds the offsets to the given position and the back move subtracts
		// them; both go through ExecuteClickMoveBackAnimation.
		ExecuteClickMoveBackAnimation(targetGameObj, position.x + moveX, position.y + moveY, notifyGameObj, onCompleteName);
	}
	public static void StartClickMoveBackAnimation(GameObject targetGameObj, Vector2 position, float moveX, float moveY, GameObject notifyGameObj = null, string onCompleteName = null)
	{
		ExecuteClickMoveBackAnimation(targetGameObj, position.x - moveX, position.y - moveY, notifyGameObj, onCompleteName);
	}

	public static void ExecuteClickMoveBackAnimation(GameObject targetGameObj, float posX, float posY, GameObject notifyGameObj = null, string onCompleteName = null)
	{
		Hashtable hashTable = new Hashtable ();
		hashTable ["x"] = posX;
		hashTable ["y"] = posY;
		// Coordinates are local to the parent, over 0.1 seconds.
		hashTable ["islocal"] = true;
		hashTable ["time"] = 0.1f;
		hashTable ["easetype"] = iTween.EaseType.linear;

		if (notifyGameObj != null && !string.IsNullOrEmpty (onCompleteName)) {
			hashTable ["oncomplete"] = onCompleteName;
			hashTable ["oncompletetarget"] = notifyGameObj;
		}

		iTween.MoveTo (targetGameObj, hashTable);
	}

	public static void StartBlinkAnimation(GameObject targetGameObj, float time, GameObject notifyGameObj = null, string onUpdateName = null)
	{
		// Alpha starts at 0 so the first frame matches the looping 0 to 1 tween, whose value goes
		// by name to onUpdateName on notifyGameObj.
		SetBlinkImageColor (targetGameObj, 0f);
		iTween.ValueTo(targetGameObj, iTween.Hash("from", 0f, "to", 1f,
			"time", time, 
			"loopType", "loop",
			"easetype", iTween.EaseType.linear,
			"onupdate", onUpdateName, "onupdatetarget",  notifyGameObj));
	}

	public static void SetBlinkImageColor(GameObject targetGameObj, float alpha)
	{
		Image images = targetGameObj.GetComponent<Image>();
		// Both an Image and a legacy Text on the same object get the alpha; an object with neither
		// is left unchanged.
		if (images != null) {
			Color color = images.color;
			images.color = new Color(color.r, color.g, color.b, alpha);
		}

		Text text = targetGameObj.GetComponent<Text>();
		if (text != null) {
			Color color = text.color;
			text.color = new Color(color.r, color.g, color.b, alpha);
		}
	}

	/// <summary>
	/// 下から上に昇ってくるアニメーション
	/// </summary>
	public static void StartMoveUpAnimation(GameObject targetGameObj, float moveY, float startY, GameObject notifyGameObj = null, string onCompleteName = null)
	{
		targetGameObj.SetActive (true);
		RectTransform rectTransform = targetGameObj.GetComponent<RectTransform> ();
		// The two-argument Vector3 sets local z to 0, and y becomes startY before the target is
		// read. UserHeaderInfo passes 30 and 0, so the label rises from 0 to 30 in 0.3 seconds.
		rectTransform.localPosition = new Vector3 (rectTransform.localPosition.x, startY);

		if (notifyGameObj == null || string.IsNullOrEmpty (onCompleteName)) {
			iTween.MoveTo (targetGameObj, iTween.Hash ("y", rectTransform.transform.localPosition.y + moveY, "islocal", true,
				"time", 0.3f, "easetype", iTween.EaseType.linear));
		} else {
			iTween.MoveTo (targetGameObj, iTween.Hash ("y", rectTransform.transform.localPosition.y + moveY, "islocal", true,
				"time", 0.3f, "easetype", iTween.EaseType.linear,
				"oncomplete", onCompleteName, "oncompletetarget", notifyGameObj));
		}
	}

	/// <summary>
	/// phaseを考慮したアニメーション
	/// </summary>
	public static float Get2PhaseAddValue(float currentTime, float duration, float maxMoveValue, float phase1DurationRate, float phase1MoveRate)
	{
		// The value covers phase1MoveRate of the distance in phase1DurationRate of the time. With
		// duration 10, max 100 and rates 0.2 and 0.5, time 1 gives 25, and time 6 gives 50 + 50 *
		// (4/8) = 75.
		float currentDuration = currentTime % duration;

		float phase1Duration = duration * phase1DurationRate;
		float phase2Duration = duration - phase1Duration;

		float phase1MoveY = maxMoveValue * phase1MoveRate;
		float phase2MoveY = maxMoveValue - phase1MoveY;

		if (currentDuration < phase1Duration) {
			return GetValueByDuration (currentDuration, phase1Duration, phase1MoveY);
		} else {
			float tempValue = GetValueByDuration (currentDuration - phase1Duration, phase2Duration, phase2MoveY);
			return phase1MoveY + tempValue;
		}
	}

	public static float GetPingPong2PhaseValue(float currentTime, float duration, float maxValue, float phase1DurationRate, float phase1AddRate)
	{
		float currentDuration = currentTime % duration;
		float halfDuration = duration / 2f;

		if (currentDuration < halfDuration) {
			return Get2PhaseAddValue (currentDuration, halfDuration, maxValue, phase1DurationRate, phase1AddRate);
		} else {
			float duration2 = currentDuration - halfDuration;
			// The descent uses complementary rates and subtracts from max, so it retraces the
			// ascent backwards. With rates 0.2 and 0.5, the ascent reaches 50 at 0.2 of the half,
			// and the descent reaches 50 at 0.8 of it.
			float tempValue = Get2PhaseAddValue (duration2, halfDuration, maxValue, 1f - phase1DurationRate, 1f - phase1AddRate);
			return maxValue - tempValue;
		}
	}

	public static void StartLoopRotateAnimation(GameObject targetGameObj)
	{
		targetGameObj.SetActive (true);

		// Turns to 720 degrees local z over 20 seconds, which is two full turns per loop.
		iTween.RotateTo (targetGameObj, iTween.Hash("z", 720, "islocal", true,
			"time", 20.0f,
			"loopType", "loop",
			"easetype", iTween.EaseType.linear));
	}
}
