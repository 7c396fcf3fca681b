/*
 * Animates the kochu picture from the base parts alone, plus serialized default positions for two
 * sensor images that may be null. UpdateDefaultPosition puts any present sensor back at its
 * default. Both animation hooks bob the body image by 3 times defaultScale and move each sensor by
 * the same offset. Walking also tilts the whole object through GetBodyRotateZ.
 */
using UnityEngine;

/// <summary>
/// コチュウの画像
/// </summary>
public class InsectImageKochu : InsectImageBase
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
        // There are no extra parts, so initialization is left entirely to the base.
        base.Initialize(partsImageDir, imageSize);
    }

    /// <summary>
    /// デフォルト位置の更新
    /// </summary>
    public override void UpdateDefaultPosition()
    {
        base.UpdateDefaultPosition();

        // Each sensor is null-checked, so a missing sensor image is skipped.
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
        float range = 3f * defaultScale;

        // With defaultScale 1 the range is 3, so the offset is -1.5 plus the helper's value.
        float bodyAnimPosition = -range / 2f
            + AnimationUtil.GetPingPongValue(time, 1f, range);

        bodyImage.transform.localPosition =
            new Vector2(bodyImage.transform.localPosition.x, bodyAnimPosition);

        // Sensors get the same offset on top of their defaults, so they stay attached to the body.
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
        float range = 3f * defaultScale;

        float bodyAnimPosition = -range / 2f
            + AnimationUtil.GetPingPongValue(time, 1f, range);

        float maxBodyRotateZ = 5f;

        float rotateZ = AnimationUtil.GetPingPongValue(
            time, 1f, maxBodyRotateZ);

        // The helper's angle, with 5 as its amplitude, is passed through GetBodyRotateZ and
        // applied to the whole object, which carries the body and sensors with it.
        rotateZ = GetBodyRotateZ(rotateZ);

        // 回転
        transform.rotation = Quaternion.Euler(
            0f, 0f, rotateZ);

        // The body is moved after rotating, and only its y changes.
        bodyImage.transform.localPosition =
            new Vector2(bodyImage.transform.localPosition.x, bodyAnimPosition);

        float maxSensorAngle = 20f;

        float sensorAngle = AnimationUtil.GetPingPongValue(
            time, 1f, maxSensorAngle);

        // Sensor positions are rebuilt from their defaults each frame rather than accumulated, so
        // no drift builds up.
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
}
