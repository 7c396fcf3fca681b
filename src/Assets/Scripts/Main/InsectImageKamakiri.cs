/*
 * Animates the mantis picture with an extra body image and swinging front legs. The second body
 * image is loaded and tinted with the base parts. The two front leg images are inherited, and
 * UpdateDefaultPosition restores their angle and serialized position. Standing swings the legs in
 * short bursts, and walking bobs and tilts the body while swinging the legs around the body angle.
 */
using UnityEngine;

/// <summary>
/// カマキリの画像
/// </summary>
public class InsectImageKamakiri : InsectImageBase
{
    /// <summary>
    /// 体2の画像
    /// </summary>
    [SerializeField]
    protected UnityEngine.UI.Image body2Image;

    /// <summary>
    /// 低い位置にある前足1のデフォルト座標
    /// </summary>
    [SerializeField]
    protected Vector2 lowLeg1DefaultPos;

    /// <summary>
    /// 高い位置にある前足1のデフォルト座標
    /// </summary>
    [SerializeField]
    protected Vector2 highLeg1DefaultPos;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="partsImageDir">パーツ画像の場所</param>
    /// <param name="imageSize">画像のサイズ</param>
    public override void Initialize(string partsImageDir, int imageSize)
    {
        base.Initialize(partsImageDir, imageSize);

        // 体
        SetPartsImageSprite(body2Image, 2);
    }

    /// <summary>
    /// デフォルト位置の更新
    /// </summary>
    public override void UpdateDefaultPosition()
    {
        // Leg angles are zeroed in world space and their positions restored, because both
        // animation hooks rewrite the legs only inside their active windows.
        base.UpdateDefaultPosition();

        // 角度

        lowLeg1Image.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

        // 角度

        highLeg1Image.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

        // 座標

        lowLeg1Image.transform.localPosition = lowLeg1DefaultPos;

        // 座標

        highLeg1Image.transform.localPosition = highLeg1DefaultPos;
    }

    /// <summary>
    /// 色の更新
    /// </summary>
    /// <param name="color">色</param>
    public override void UpdateColor(Color color)
    {
        base.UpdateColor(color);

        // 体
        SetPartsImageColor(body2Image, color);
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
        float maxRotateZ = 20f;

        float halfTime = 0.5f;

        // The legs move only during the first 0.5 seconds of each 2-second cycle: time 4.3 gives
        // 0.3 and animates, while time 5.2 gives 1.2 and holds the last angles.
        float currentTime = time % (halfTime * 4f);

        if (currentTime < halfTime)
        {
            // The two legs turn in opposite directions by the same angle.
            float rotateZ = AnimationUtil.GetPingPongValue(
                time, halfTime, maxRotateZ);

            // 回転

            lowLeg1Image.transform.rotation = Quaternion.Euler(0f, 0f, rotateZ);

            // 回転

            highLeg1Image.transform.rotation = Quaternion.Euler(0f, 0f, -rotateZ);
        }
    }

    /// <summary>
    /// 移動アニメーションの更新の内部処理
    /// </summary>
    /// <param name="time">経過時間</param>
    protected override void UpdateWalkingAnimationInner(float time)
    {
        float range = 2f * defaultScale;

        float bodyAnimPosition = -range / 2f
            + AnimationUtil.GetPingPongValue(time, 1f, range);

        bodyImage.transform.localPosition =
            new Vector2(bodyImage.transform.localPosition.x, bodyAnimPosition);

        float maxBodyRotateZ = 5f;

        float rotateZ = AnimationUtil.GetPingPongValue(
            time, 1f, maxBodyRotateZ);

        // The helper's angle, with 5 as its amplitude, goes through GetBodyRotateZ before it tilts
        // the whole object.
        rotateZ = GetBodyRotateZ(rotateZ);

        // 回転
        transform.rotation = Quaternion.Euler(
            0f, 0f, rotateZ);

        bodyImage.transform.localPosition =
            new Vector2(bodyImage.transform.localPosition.x, bodyAnimPosition);

        // 足の動き
        {
            float maxRotateZ = 20f;

            float halfTime = 0.5f;

            // While walking, the leg cycle shortens to 1 second and is active in its first half:
            // time 2.3 gives 0.3 and swings the legs, while 2.8 gives 0.8 and holds them.
            float currentTime = time % (halfTime * 2f);

            if (currentTime < halfTime)
            {
                // The leg swing is added to and subtracted from the body angle because a world
                // rotation set directly would otherwise ignore the object's tilt.
                float value = AnimationUtil.GetPingPongValue(
                    time, halfTime, maxRotateZ);

                // 回転

                lowLeg1Image.transform.rotation = Quaternion.Euler(
                    0f, 0f, rotateZ + value);

                // 回転

                highLeg1Image.transform.rotation = Quaternion.Euler(
                    0f, 0f, rotateZ - value);
            }
        }
    }
}
