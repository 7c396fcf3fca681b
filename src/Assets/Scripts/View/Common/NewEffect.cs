/*
 * Two-stage "new" badge. StartAnimation pops the badge image from zero to full scale in 0.5
 * seconds, and when that tween completes the effect group is shown and the per-frame update
 * starts. From then on Update adds frame time to a running clock and rescales four effect images,
 * each with its own cycle length, phase offset and peak scale. StopAnimation hides everything and
 * halts the clock without resetting it.
 */
using UnityEngine;
using mProjectEnums;
using System;
using SimpleUI;
using UnityEngine.UI;

public class NewEffect : MonoBehaviour {
	[SerializeField]
	Image newImage;

	[SerializeField]
	GameObject effectImageGroupObj;

	[SerializeField]
	Image effect1Image;
	[SerializeField]
	Image effect2Image;
	[SerializeField]
	Image effect3Image;
	[SerializeField]
	Image effect4Image;

	bool isAnimating = false;
	float time = 0;

	public Action onClickOk;

	public static NewEffect CreateObject( Transform transform ) {
		return ObjectUtil.CreateObjectFromPath<NewEffect> ( "Prefabs/Common/NewEffect", transform );
	}

	void Update () {
		if (isAnimating == false) {
			return;
		}

		time += Time.deltaTime;

		UpdateEffect ();
	}

	void Start() {
	}

	public void Initialize() {
		StopAnimation ();
	}

	public void StartAnimation() {
		StartAppearAnimation ();
	}

	public void StopAnimation() {
		isAnimating = false;

		this.newImage.gameObject.SetActive (false);
		this.effectImageGroupObj.SetActive (false);
	}

	void StartAppearAnimation () {
		this.newImage.gameObject.SetActive (true);
		this.newImage.gameObject.transform.localScale = new Vector2 (0, 0);
		iTween.ScaleTo (this.newImage.gameObject, iTween.Hash ("x", 1f, "y", 1f, 
			"time", 0.5f, 
			"easetype", iTween.EaseType.easeInOutBack,
			"oncomplete", "OnCompleteAppearAnimation", "oncompletetarget", this.gameObject));
	}

	public void OnCompleteAppearAnimation() {
		this.effectImageGroupObj.SetActive (true);

		// Update does nothing until this flag is set here, so the effects start only after the
		// badge has finished appearing.
		isAnimating = true;
	}

	void UpdateEffect() {
		UpdateEffectImage(effect1Image, time, 0.6f, 0.2f, 1.0f);
		UpdateEffectImage(effect2Image, time, 0.4f, 0.1f, 0.6f);
		UpdateEffectImage(effect3Image, time, 0.8f, 0.3f, 0.9f);
		UpdateEffectImage(effect4Image, time, 0.5f, 0.4f, 0.4f);
	}

	void UpdateEffectImage(Image image, float currentTime, float duration, float offset, float maxScale) {
		RectTransform rect = image.GetComponent<RectTransform> ();

		// The offset shifts each image's phase so the four do not pulse in step. The rate is then
		// multiplied by maxScale, which is 1.0 for effect1 and 0.4 for effect4.
		float rate = AnimationUtil.GetLinearLoopAnimationRate (offset + this.time, duration, true);
		float currentScale = rate * maxScale;
		rect.localScale = new Vector3 (currentScale, currentScale, 1.0f);
	}
}
