/*
 * Animates the beetle picture with a separate head image that this class handles itself. The head
 * is loaded and tinted along with the base parts, and UpdateDefaultPosition zeroes its angle.
 * Standing bobs the body and swings the head. Walking also tilts the whole object and swings the
 * head relative to that tilt.
 */
using UnityEngine;

/// <summary>
/// カブトムシの画像
/// </summary>
public class InsectImageKabutomushi : InsectImageBase
{
    /// <summary>
    /// 角
    /// </summary>
    [SerializeField]
    protected UnityEngine.UI.Image headImage;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="partsImageDir">パーツ画像の場所</param>
    /// <param name="imageSize">画像のサイズ</param>
    public override void Initialize(string partsImageDir, int imageSize)
    {
        base.Initialize(partsImageDir, imageSize);

        // 頭
        SetPartsImageSprite(headImage, 41);
    }

    /// <summary>
    /// デフォルト位置の更新
    /// </summary>
    public override void UpdateDefaultPosition()
    {
        // After the base reset, the head's world rotation is zeroed, which undoes the swing from
        // either animation.
        base.UpdateDefaultPosition();

        // 角度

        headImage.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
    }

    /// <summary>
    /// 色の更新
    /// </summary>
    /// <param name="color">色</param>
    public override void UpdateColor(Color color)
    {
        base.UpdateColor(color);

        // 頭
        SetPartsImageColor(headImage, color);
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

        float bodyAnimPosition = -range / 2f
            + AnimationUtil.GetPingPongValue(time, 1f, range);

        bodyImage.transform.localPosition =
            new Vector2(bodyImage.transform.localPosition.x, bodyAnimPosition);

        // The negative amplitude makes the standing head swing turn the opposite way from positive
        // angles.
        float maxRotateZ = -15f;

        float rotateZ = AnimationUtil.GetPingPongValue(time, 1f, maxRotateZ);

        // 回転
        headImage.transform.rotation = Quaternion.Euler(
            0f, 0f, rotateZ);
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

        // The body bob matches the standing motion, with a range of 3 times defaultScale.
        bodyImage.transform.localPosition =
            new Vector2(bodyImage.transform.localPosition.x, bodyAnimPosition);

        float maxBodyRotateZ = 5f;

        float rotateZ = AnimationUtil.GetPingPongValue(
            time, 1f, maxBodyRotateZ);

        rotateZ = GetBodyRotateZ(rotateZ);

        // 回転
        transform.rotation = Quaternion.Euler(
            0f, 0f, rotateZ);

        float maxHeadRotateZ = 15f;

        // The amplitude includes the body angle, and the final head angle is rotateZ minus
        // headRotateZ. When the helper returns 0 the head matches the body; with rotateZ 3 and a
        // full value of 18, the head sits at -15 degrees.
        float headRotateZ = AnimationUtil.GetPingPongValue(
            time, 1f, rotateZ + maxHeadRotateZ);

        // 回転
        headImage.transform.rotation = Quaternion.Euler(
            0f, 0f, rotateZ - headRotateZ);
    }
}
