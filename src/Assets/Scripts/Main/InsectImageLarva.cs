using UnityEngine;

/// <summary>
/// 幼虫の画像
/// </summary>
public class InsectImageLarva : InsectImageBase
{
    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="partsImageDir">パーツ画像の場所</param>
    /// <param name="imageSize">画像のサイズ</param>
    public override void Initialize(string partsImageDir, int imageSize)
    {
        base.Initialize(partsImageDir, imageSize);
    }

    /// <summary>
    /// デフォルト位置の更新
    /// </summary>
    public override void UpdateDefaultPosition()
    {
        base.UpdateDefaultPosition();
    }

    /// <summary>
    /// 色の更新
    /// </summary>
    /// <param name="color">色</param>
    public override void UpdateColor(Color color)
    {
        base.UpdateColor(color);
    }

    /// <summary>
    /// 横方向の移動量の取得
    /// </summary>
    /// <returns>横方向の移動量</returns>
    public override float GetMoveX()
    {
        return 100f;
    }

    /// <summary>
    /// 移動の時間の取得
    /// </summary>
    /// <returns></returns>
    public override float GetMoveTime()
    {
        return 5f;
    }

    /// <summary>
    /// 待機アニメーションの更新の内部処理
    /// </summary>
    /// <param name="time">経過時間</param>
    protected override void UpdateStandingAnimationInner(float time)
    {
        // While standing the body squeezes horizontally by up to 10% over a ping-pong length of
        // 1.5, and the height stays fixed.
        float maxScaleX = 0.1f;

        float scaleX = AnimationUtil.GetPingPongValue(time, 1.5f, maxScaleX);

        bodyImage.transform.localScale = new Vector2(1f - scaleX, 1f);
    }

    /// <summary>
    /// 移動アニメーションの更新の内部処理
    /// </summary>
    /// <param name="time">経過時間</param>
    protected override void UpdateWalkingAnimationInner(float time)
    {
        // Walking doubles the squeeze to 20% with the same 1.5 timing, so the width dips to 0.8 at
        // its narrowest.
        float maxScaleX = 0.2f;

        float scaleX = AnimationUtil.GetPingPongValue(time, 1.5f, maxScaleX);

        bodyImage.transform.localScale = new Vector2(1f - scaleX, 1f);
    }
}
