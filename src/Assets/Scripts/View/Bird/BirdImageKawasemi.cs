/*
 * Adds a head and a single leg to the base bird, loaded after the body, shown again on reset and
 * tinted with it. Standing stretches the body image's own scale in a short burst each cycle, so
 * ResetDisplay also resets that scale. Walking moves the whole object, bath and dive hide the leg,
 * and flying rotates it. The leg switches between serialized default and flying positions.
 */
using UnityEngine;

/// <summary>
/// カワセミの鳥画像クラス
/// </summary>
public class BirdImageKawasemi : BirdImageBase
{
    // 頭
    [SerializeField]
    protected UnityEngine.UI.Image headImage;

    // 頭の画像Index
    [SerializeField]
    protected int  headImageIndex;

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
		// The base call stores partsImageDir before the leg and head sprites are looked up.
		base.Initialize(partsImageDir, imageSize);

		// 各パーツを設定
		SetPartsImageSprite(leg1Image, 11);
		SetPartsImageSprite(headImage, 31);
	}

    /// <summary>
    /// 初期表示更新
    /// </summary>
    public override void ResetDisplay()
    {
        base.ResetDisplay();

        // Standing changes the body image's own scale, so reset sets it back to defaultScale on
        // both axes, the same value standing uses outside its stretch window.
        bodyImage.transform.localScale = new Vector2(defaultScale, defaultScale);

        // 非表示だったものを表示に更新
        headImage.gameObject.SetActive(true);
        leg1Image.gameObject.SetActive(true);

        // 回転値初期化
        headImage.transform.rotation = Quaternion.Euler(0, 0, 0);
        leg1Image.transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    /// <summary>
    /// 色を更新
    /// </summary>
    /// <param name="color"></param>
    public override void UpdateColor(Color color)
    {
        // Head and leg are tinted directly, so both image fields must be assigned.
        base.UpdateColor(color);

        headImage.color = color;
        leg1Image.color = color;
    }

    /// <summary>
    /// 初期位置更新
    /// </summary>
    public override void UpdateDefaultPosition()
    {
        // Only one leg exists here; the base ResetDisplay calls this to undo the flying offset.
        leg1Image.transform.localPosition = defaultLeg1Position;
    }
    
    /// <summary>
    /// 飛んでいるときの位置更新
    /// </summary>
    public override void UpdateFlyingPosition()
    {
        // Moves the single leg to its flying offset until the next ResetDisplay.
        leg1Image.transform.localPosition = flyingLeg1Position;
    }
    
    // 立ちアニメ内部処理
    protected override void UpdateStandingAnimationInner(float time)
    {
        // Each 2.4-second cycle holds still for 2 seconds and then stretches for 0.4. At time 4.5
        // the remainder is 2.1, so the stretch is 0.1 into its window. At time 5.0 the remainder
        // is 0.2, and the plain scale is set.
        float maxTime = 2f + 0.4f;
        float timeMod = time % maxTime;
        if (2 <= timeMod)
        {
            // The 0.2 amplitude is multiplied by defaultScale so the stretch grows with the bird;
            // only Y changes.
            float pingPongValue = AnimationUtil.GetPingPongValue(timeMod - 2f, 0.4f, 0.2f) * defaultScale;
            bodyImage.transform.localScale = new Vector2(defaultScale, defaultScale + pingPongValue);
        }
        else
        {
            bodyImage.transform.localScale = new Vector2(defaultScale, defaultScale);
        }
    }

    // 歩きアニメ内部処理
    protected override void UpdateWalkingAnimationInner(float time)
    {
        // 変化幅を計算
        float padding = 20 * defaultScale;
        // Walking moves the root with padding 20 × defaultScale and a slow 1.5 duration; at
        // imageSize 100 the padding is 20.
        float pingPongValue = AnimationUtil.GetPingPongValue(time, 1.5f, padding);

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
    }

    // 離水アニメ内部処理
    protected override void UpdateDiveAnimationInner(float time, bool isStart)
    {
        // 基底処理
        base.UpdateDiveAnimationInner(time, isStart);

        // 足を非表示に更新
        leg1Image.gameObject.SetActive(false);
    }

    // 飛翔アニメ内部処理
    protected override void UpdateFlyAnimationInner(float time)
    {
        // After the base tilts the body, only the single leg is rotated, by flyingLegRotation
        // mirrored by isReverse.
        base.UpdateFlyAnimationInner(time);

        // 足を回転
        float rotate = GetRotateValue(flyingLegRotation);
        leg1Image.transform.rotation = Quaternion.Euler(0, 0, rotate);
    }
}
