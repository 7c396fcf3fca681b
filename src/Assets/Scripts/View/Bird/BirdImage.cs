/*
 * Wraps a bird view prefab. Initialize stores the scale, places this object, creates the
 * BirdImageBase prefab under birdImageObj and resets the display. Facing is applied in two places:
 * the X scale of this whole object is mirrored, and the inner image is told as well. Each
 * Update*Animation call first moves the inner image to its ground or flying position and then
 * poses it for the given time. Bath animations also pulse and tint a separate effect image, while
 * the hide image and hide effect are switched on and off independently of the animations.
 */
using UnityEngine;
using mProjectEnums;
using UnityEngine.UI;

public class BirdImage : MonoBehaviour {
	protected const float BATH_ANIMATION_DURATION = 0.5f;

	[SerializeField]
	protected GameObject birdImageObj;
	[SerializeField]
	protected Image bathEffectImage;

	[SerializeField]
	Image birdHideImage;
	[SerializeField]
	Image hideEffectImage;

	protected BirdImageBase birdImage;

	/// <summary>
	/// Base uniform scale. The sign of X comes from isReverse, so scale 0.8 with reverse on gives
	/// localScale (-0.8, 0.8).
	/// </summary>
	protected float scale;
	protected bool isReverse;
	protected Color color;

	public static BirdImage CreateObject (Transform transform)
	{
		return ObjectUtil.CreateObjectFromPath<BirdImage> ( "Prefabs/Bird/BirdImage", transform );
	}

	/// <summary>
	/// scale is stored before ResetDisplay runs because ResetDisplay rebuilds localScale from it,
	/// and birdImage must already exist then since ResetDisplay forwards to it.
	/// </summary>
	public virtual void Initialize (string prefabFileName, string partsImageDir, int imageSize, float scale, Vector2 position) {
		this.scale = scale;
		this.transform.localPosition = position;

		birdImage = BirdImageBase.CreateObject (birdImageObj.transform, prefabFileName);

		birdImage.Initialize (partsImageDir, imageSize);

		ResetDisplay ();
	}

	/// <summary>
	/// Uses the stored isReverse, so a reset keeps the current facing while hiding every effect and
	/// the hide image.
	/// </summary>
	public void ResetDisplay() {
		float localScaleX = isReverse ? -scale : scale;
		this.transform.localScale = new Vector2 (localScaleX, scale);

		bathEffectImage.gameObject.SetActive (false);
		hideEffectImage.gameObject.SetActive (false);

		birdHideImage.gameObject.SetActive (false);

		birdImage.ResetDisplay ();
	}

	public void UpdateColor(Color color) {
		birdImage.UpdateColor (color);
	}

	public void SetReverse(bool isReverse) {
		this.isReverse = isReverse;
		float localScaleX = this.isReverse ? -scale : scale;
		this.transform.localScale = new Vector2 (localScaleX, scale);

		birdImage.SetReverse (isReverse);
	}

	public float GetDictionaryAdjustOffsetY() {
		return this.birdImage.GetDictionaryAdjustOffsetY ();
	}

	/// <summary>
	/// The effect is never hidden here; it stays visible until ResetDisplay turns it off. The tint
	/// is pale blue for water and orange-brown otherwise, and the scale is 1 plus the ping-pong
	/// value.
	/// </summary>
	protected void UpdateBathEffect(float time, bool isWater) {
		this.bathEffectImage.gameObject.SetActive (true);

		if (isWater) {
			bathEffectImage.color = new Color (0.79f, 0.97f, 1.0f);
		} else {
			bathEffectImage.color = new Color (0.83f, 0.51f, 0.26f);
		}

		float currentScale = AnimationUtil.GetPingPongValue (time, BirdImage.BATH_ANIMATION_DURATION, 0.2f);
		float localScale = 1 + currentScale;
		bathEffectImage.transform.localScale = new Vector2 (localScale, localScale);
	}

	public void ShowBirdHideImage () {
		birdImage.gameObject.SetActive (false);
		birdHideImage.gameObject.SetActive (true);
	}

	public void HideBirdHideImage () {
		birdImage.gameObject.SetActive (true);
		birdHideImage.gameObject.SetActive (false);
	}

	public void ShowHideEffectImage () {
		hideEffectImage.gameObject.SetActive (true);
	}

	public void HideHideEffectImage () {
		hideEffectImage.gameObject.SetActive (false);
	}

	public void UpdateStandingAnimation (float time) {
		this.birdImage.UpdateDefaultPosition ();
		this.birdImage.UpdateStandingAnimation (time);
	}

	public void UpdateWalkingAnimation(float time) {
		this.birdImage.UpdateDefaultPosition ();
		this.birdImage.UpdateWalkingAnimation (time);
	}

	public void UpdateBathAnimation(float time, bool isWater) {
		this.birdImage.UpdateDefaultPosition ();
		this.birdImage.UpdateBathAnimation (time);
		UpdateBathEffect (time, isWater);
	}

	public void UpdateStartDiveAnimation(float time) {
		this.birdImage.UpdateDefaultPosition ();
		this.birdImage.UpdateDiveAnimation (time, true);
	}

	public void UpdateFinishDiveAnimation(float time) {
		this.birdImage.UpdateDefaultPosition ();
		this.birdImage.UpdateDiveAnimation (time, false);
	}

	public void UpdateStartSwoopAnimation(float time) {
		this.birdImage.UpdateDefaultPosition ();
		this.birdImage.UpdateSwoopAnimation (time, true);
	}

	public void UpdateFinishSwoopAnimation(float time) {
		this.birdImage.UpdateDefaultPosition ();
		this.birdImage.UpdateSwoopAnimation (time, false);
	}

	/// <summary>
	/// Unlike the other updates, this one positions the inner image with UpdateFlyingPosition
	/// instead of UpdateDefaultPosition.
	/// </summary>
	public void UpdateFlyAnimation(float time) {
		this.birdImage.UpdateFlyingPosition ();
		this.birdImage.UpdateFlyAnimation (time);
	}
}
