/*
 * Animates the grasshopper picture using only the parts InsectImageBase provides, plus default
 * positions for two sensor images. Standing bobs the body image up and down and moves the sensors
 * by the same offset, and UpdateDefaultPosition puts the sensors back. Walking instead drives the
 * whole object through a repeating 1.5-second jump: a short squash, a rise with vertical stretch,
 * and then a pause.
 */
using UnityEngine;

/// <summary>
/// バッタの画像
/// </summary>
public class InsectImageGrasshopper : InsectImageBase
{
    /// <summary>
    /// センサー1のデフォルト座標
    /// </summary>
    [SerializeField]
    protected Vector2 sensor1DefaultPos;

    /// <summary>
    /// センサー2のデフォルト座標
    /// </summary>
    [SerializeField]
    protected Vector2 sensor2DefaultPos;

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
        // Each sensor is null-checked, so a missing sensor image is skipped rather than moved.
        base.UpdateDefaultPosition();

        if (sensor1Image != null)
        {
            sensor1Image.transform.localPosition = sensor1DefaultPos;
        }

        if (sensor2Image != null)
        {
            sensor2Image.transform.localPosition = sensor2DefaultPos;
        }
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
        return 150f;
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
        float range = 3f * defaultScale;

        // With defaultScale 1 the range is 3, so the offset is -1.5 plus the helper's value.
        float bodyAnimPosition = -range / 2f
            + AnimationUtil.GetPingPongValue(time, 1f, range);

        bodyImage.transform.localPosition =
            new Vector2(bodyImage.transform.localPosition.x, bodyAnimPosition);

        // Sensors get the same offset on top of their defaults, so they stay attached to the
        // bobbing body.
        if (sensor1Image != null)
        {
            // センサー1の移動
            sensor1Image.transform.localPosition = new Vector2(
                sensor1DefaultPos.x,
                sensor1DefaultPos.y + bodyAnimPosition);
        }

        if (sensor2Image != null)
        {
            // センサー2の移動
            sensor2Image.transform.localPosition = new Vector2(
                sensor2DefaultPos.x,
                sensor2DefaultPos.y + bodyAnimPosition);
        }
    }

    /// <summary>
    /// 移動アニメーションの更新の内部処理
    /// </summary>
    /// <param name="time">経過時間</param>
    protected override void UpdateWalkingAnimationInner(float time)
    {
        float totalTime = 1.5f;

        // One jump cycle lasts 1.5 seconds: time 2.6 gives 1.1, which is past stopTime, so the
        // method returns and the last pose holds for the final 0.5 seconds.
        float currentTime = time % totalTime;

        float stopTime = 1f;

        // 止まっている間は動かさない
        if (stopTime < currentTime)
            return;

        // 軽く縮んでから足を伸ばしたままジャンプ

        float jumpJustTime = 0.2f;

        // The first 0.2 seconds squash the object: its height shrinks by the helper's value, whose
        // amplitude is 0.1, and it drops by 100 times defaultScale times that same value.
        if (currentTime < jumpJustTime)
        {
            // 反動

            float maxScale = 0.1f;

            float value = AnimationUtil.GetPingPongValue(
                currentTime, jumpJustTime, maxScale);

            transform.localScale = new Vector2(
                defaultScale,
                defaultScale * (1f - value));

            float moveValue = -(100f * defaultScale * value);

            // The whole object's y is set, while x is copied from the body image's local position.
            transform.transform.localPosition =
                new Vector2(bodyImage.transform.localPosition.x, moveValue);
        }
        else
        {
            // The remaining 0.8 seconds before stopTime form the airborne phase, and currentTime
            // is rebased so that it runs from 0 to 0.8.
            float moveTime = 1f - jumpJustTime;

            currentTime -= jumpJustTime;

            // 上下移動
            float moveMaxValue = 50f * defaultScale;

            // Height and vertical stretch use the same timing arguments and differ only in
            // amplitude.
            float moveValue = AnimationUtil.GetPingPong2PhaseValue(
                currentTime, moveTime, moveMaxValue, 0.3f, 0.3f);

            transform.transform.localPosition =
                new Vector2(bodyImage.transform.localPosition.x, moveValue);

            // 縦のサイズの拡大
            float maxScale = 0.2f;

            float scaleValue = AnimationUtil.GetPingPong2PhaseValue(
                currentTime, moveTime, maxScale, 0.3f, 0.3f);

            transform.localScale = new Vector2(
                defaultScale,
                defaultScale * (1f + scaleValue));
        }
    }
}
