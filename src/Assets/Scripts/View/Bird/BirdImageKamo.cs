/*
 * Adds a head image to the base bird: it loads after the body, is shown again on reset and is
 * tinted with the body. Standing and walking both bob the body image and differ only in their
 * duration argument. Bath, dive and flying keep the base behaviour unchanged.
 */
using UnityEngine;

/// <summary>
/// マガモの鳥画像クラス
/// </summary>
public class BirdImageKamo : BirdImageBase
{
    // 頭
    [SerializeField]
    protected UnityEngine.UI.Image headImage;

    // 頭の画像Index
    [SerializeField]
    protected int  headImageIndex;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="partsImageDir"></param>
    /// <param name="imageSize"></param>
    public override void Initialize(string partsImageDir, int imageSize)
    {
		// The base stores partsImageDir first, which the head sprite lookup needs.
		base.Initialize(partsImageDir, imageSize);

		// 各パーツを設定
		SetPartsImageSprite(headImage, 31);
	}

    /// <summary>
    /// 初期表示更新
    /// </summary>
    public override void ResetDisplay()
    {
        base.ResetDisplay();

        // 非表示だったものを表示に更新
        headImage.gameObject.SetActive(true);
    }

    /// <summary>
    /// 色を更新
    /// </summary>
    /// <param name="color"></param>
    public override void UpdateColor(Color color)
    {
        base.UpdateColor(color);

        headImage.color = color;
    }

    // 立ちアニメ内部処理
    protected override void UpdateStandingAnimationInner(float time)
    {
        // Standing passes 1 as the duration, the slowest bob here. At imageSize 100 the padding is
        // 5, and a ping-pong value of 0 gives -2.5.
        float padding = 5 * defaultScale;
        float pingPongValue = (-padding / 2) + AnimationUtil.GetPingPongValue(time, 1, padding);

        bodyImage.transform.localPosition = new Vector2(bodyImage.transform.localPosition.x,  pingPongValue);
    }

    // 歩きアニメ内部処理
    protected override void UpdateWalkingAnimationInner(float time)
    {
        float padding = 5 * defaultScale;
        // Walking reuses the standing bob at a 0.45 duration, so the body image moves faster while
        // the root object stays where it is.
        float pingPongValue = (-padding / 2) + AnimationUtil.GetPingPongValue(time, 0.45f, padding);

        bodyImage.transform.localPosition = new Vector2(bodyImage.transform.localPosition.x,  pingPongValue);
    }
    
    // 入水アニメ内部処理
    protected override void UpdateBathAnimationInner(float time)
    {
        // 基底処理
        base.UpdateBathAnimationInner(time);
    }

    // 離水アニメ内部処理
    protected override void UpdateDiveAnimationInner(float time, bool isStart)
    {
        // 基底処理
        base.UpdateDiveAnimationInner(time, isStart);
    }

    // 飛翔アニメ内部処理
    protected override void UpdateFlyAnimationInner(float time)
    {
        // These overrides only call the base: the bath tilts the body and stretches the whole
        // object, and flying tilts only the body, since this bird has no leg images.
        base.UpdateFlyAnimationInner(time);
    }
}
