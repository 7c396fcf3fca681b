/*
 * Adds a tail and two legs to the base bird. Their sprites load after the body, ResetDisplay shows
 * them again with zero rotation, and UpdateColor tints them with the body. Standing moves only the
 * body image up and down, and walking bounces the whole object more widely and slowly than some
 * other birds. Bath and dive hide the legs, flying rotates them, and two methods swap the legs
 * between their default and flying positions.
 */
using UnityEngine;

/// <summary>
/// ヒヨドリの鳥画像クラス
/// </summary>
public class BirdImageHiyodori : BirdImageBase
{
    // 尻尾
    [SerializeField]
    protected UnityEngine.UI.Image tailImage;

    // 尻尾の画像Index
    [SerializeField]
    protected int  tailImageIndex;

    // 足１	
    [SerializeField]
    protected UnityEngine.UI.Image leg1Image;

    // 足１の画像Index
    [SerializeField]
    protected int  leg1ImageIndex;

    // 足１の初期位置
    [SerializeField]
    protected Vector2 defaultLeg1Position;

    // 足１の飛んでる時の位置
    [SerializeField]
    protected Vector2 flyingLeg1Position;

    // 足２	
    [SerializeField]
    protected UnityEngine.UI.Image leg2Image;

    // 足２の画像Index
    [SerializeField]
    protected int  leg2ImageIndex;

    // 足２の初期位置
    [SerializeField]
    protected Vector2 defaultLeg2Position;

    // 足２の飛んでる時の位置
    [SerializeField]
    protected Vector2 flyingLeg2Position;

    // 飛んでる時の足回転
    [SerializeField]
    protected float flyingLegRotation;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="partsImageDir"></param>
    /// <param name="imageSize"></param>
    public override void Initialize(string partsImageDir, int imageSize)
    {
		// The base call stores partsImageDir first, which the three part lookups below depend on.
		base.Initialize(partsImageDir, imageSize);

		// 各パーツを設定
		SetPartsImageSprite(leg1Image, 11);
		SetPartsImageSprite(leg2Image, 12);
		SetPartsImageSprite(tailImage, 21);
	}

    /// <summary>
    /// 初期表示更新
    /// </summary>
    public override void ResetDisplay()
    {
        // The base reset restores scale, position and leg placement. The rest makes the legs
        // visible again after bath or dive and clears the rotation that flying gave them.
        base.ResetDisplay();

        // 非表示だったものを表示に更新
        tailImage.gameObject.SetActive(true);
        leg1Image.gameObject.SetActive(true);
        leg2Image.gameObject.SetActive(true);

        // 回転値初期化
        tailImage.transform.rotation = Quaternion.Euler(0, 0, 0);
        leg1Image.transform.rotation = Quaternion.Euler(0, 0, 0);
        leg2Image.transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    /// <summary>
    /// 色を更新
    /// </summary>
    /// <param name="color"></param>
    public override void UpdateColor(Color color)
    {
        // The tail and both legs are used without a null check, so each image field must be
        // assigned on the prefab.
        base.UpdateColor(color);

        tailImage.color = color;
		leg1Image.color = color;
		leg2Image.color = color;
    }

    /// <summary>
    /// 初期位置更新
    /// </summary>
    public override void UpdateDefaultPosition()
    {
        // The base ResetDisplay reaches this, bringing the legs back from their flying offsets.
        leg1Image.transform.localPosition = defaultLeg1Position;
        leg2Image.transform.localPosition = defaultLeg2Position;
    }
    
    /// <summary>
    /// 飛んでいるときの位置更新
    /// </summary>
    public override void UpdateFlyingPosition()
    {
        // Moves both legs to the flying offsets; UpdateDefaultPosition reverses this during
        // ResetDisplay.
        leg1Image.transform.localPosition = flyingLeg1Position;
        leg2Image.transform.localPosition = flyingLeg2Position;
    }
    
    // 立ちアニメ内部処理
    protected override void UpdateStandingAnimationInner(float time)
    {
        // At imageSize 100 the padding is 5, and the -2.5 shift means a ping-pong value of 0
        // places the body image 2.5 below zero. Only the body image moves; the root stays put.
        float padding = 5 * defaultScale;
        float pingPongValue = (-padding / 2) + AnimationUtil.GetPingPongValue(time, BATH_ANIMATION_DURATION, padding);

        bodyImage.transform.localPosition = new Vector2(bodyImage.transform.localPosition.x,  pingPongValue);
    }

    // 歩きアニメ内部処理
    protected override void UpdateWalkingAnimationInner(float time)
    {
        // 変化幅を計算
        float padding = 20 * defaultScale;
        // This bird's walk uses padding 20 × defaultScale and 0.7 as the duration. At imageSize
        // 120 the padding is 24, and the result replaces the root's Y position.
        float pingPongValue = AnimationUtil.GetPingPongValue(time, 0.7f, padding);

        // アニメ反映
        transform.localPosition = new Vector2(transform.localPosition.x, pingPongValue);
    }
    
    // 入水アニメ内部処理
    protected override void UpdateBathAnimationInner(float time)
    {
        // 基底処理
        base.UpdateBathAnimationInner(time);

        // 足を非表示に更新
        leg1Image.gameObject.SetActive(false);
        // The legs are turned off on each bath frame and are only re-enabled by ResetDisplay.
        leg2Image.gameObject.SetActive(false);
    }

    // 離水アニメ内部処理
    protected override void UpdateDiveAnimationInner(float time, bool isStart)
    {
        // 基底処理
        base.UpdateDiveAnimationInner(time, isStart);

        // 足を非表示に更新
        leg1Image.gameObject.SetActive(false);
        // Same leg hiding for the dive, after the base has placed the bird vertically.
        leg2Image.gameObject.SetActive(false);
    }

    // 飛翔アニメ内部処理
    protected override void UpdateFlyAnimationInner(float time)
    {
        // After the base tilts the body, both legs take one shared angle from flyingLegRotation,
        // negated when reversed.
        base.UpdateFlyAnimationInner(time);

        // 足を回転
        float rotate = GetRotateValue(flyingLegRotation);
        leg1Image.transform.rotation = Quaternion.Euler(0, 0, rotate);
        leg2Image.transform.rotation = Quaternion.Euler(0, 0, rotate);
    }
}
