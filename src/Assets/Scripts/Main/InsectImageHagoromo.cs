/*
 * Draws the hagoromo picture with two extra wing images on top of InsectImageBase. Initialize
 * loads the wings and UpdateColor tints them, while UpdateDefaultPosition resets their angle and
 * serialized default positions. Both animation hooks bob the body image and shift the wings by the
 * same offset so they stay attached. Walking also tilts the whole object.
 */
using UnityEngine;

/// <summary>
/// ハゴロモの画像
/// </summary>
public class InsectImageHagoromo : InsectImageBase
{
    /// <summary>
    /// 翅1画像
    /// </summary>
    [SerializeField]
    protected UnityEngine.UI.Image wing1Image;

    /// <summary>
    /// 翅2画像
    /// </summary>
    [SerializeField]
    protected UnityEngine.UI.Image wing2Image;

    /// <summary>
    /// 翅1のデフォルト座標
    /// </summary>
    [SerializeField]
    protected Vector2 wing1DefaultPos;

    /// <summary>
    /// 翅2のデフォルト座標
    /// </summary>
    [SerializeField]
    protected Vector2 wing2DefaultPos;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="partsImageDir">パーツ画像の場所</param>
    /// <param name="imageSize">画像のサイズ</param>
    public override void Initialize(string partsImageDir, int imageSize)
    {
        // The base parts are set up first, and then the wings take their own sprites.
        base.Initialize(partsImageDir, imageSize);

        // 翅
        SetPartsImageSprite(wing1Image, 41);

        // 翅
        SetPartsImageSprite(wing2Image, 42);
    }

    /// <summary>
    /// デフォルト位置の更新
    /// </summary>
    public override void UpdateDefaultPosition()
    {
        base.UpdateDefaultPosition();

        // 角度

        wing1Image.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        // Rotation is set in world space, so the wings end up level regardless of the parent's
        // tilt.
        wing2Image.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

        // 座標

        wing1Image.transform.localPosition = wing1DefaultPos;
        // Restoring the serialized positions undoes the vertical offsets that the animation hooks
        // add.
        wing2Image.transform.localPosition = wing2DefaultPos;
    }

    /// <summary>
    /// 色の更新
    /// </summary>
    /// <param name="color">色</param>
    public override void UpdateColor(Color color)
    {
        base.UpdateColor(color);

        // 翅
        SetPartsImageColor(wing1Image, color);

        // 翅
        SetPartsImageColor(wing2Image, color);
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

        // Only y is animated; the body image keeps its current x.
        bodyImage.transform.localPosition =
            new Vector2(bodyImage.transform.localPosition.x, bodyAnimPosition);

        // 翅の移動
        wing1Image.transform.localPosition = new Vector2(
            wing1DefaultPos.x,
            wing1DefaultPos.y + bodyAnimPosition);

        // 翅の移動
        wing2Image.transform.localPosition = new Vector2(
            wing2DefaultPos.x,
            wing2DefaultPos.y + bodyAnimPosition);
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

        float maxRotateZ = 5f;

        // The helper's angle, with 5 as its amplitude, is passed through GetBodyRotateZ from the
        // base class, and the result becomes the object's z rotation.
        float rotateZ = AnimationUtil.GetPingPongValue(time, 1f, maxRotateZ);

        rotateZ = GetBodyRotateZ(rotateZ);

        // 回転
        transform.rotation = Quaternion.Euler(
            0f, 0f, rotateZ);

        // The body is moved after the object is rotated, and the wings below reuse the same
        // bodyAnimPosition so the parts never drift apart.
        bodyImage.transform.localPosition =
            new Vector2(bodyImage.transform.localPosition.x, bodyAnimPosition);

        // 翅の移動
        wing1Image.transform.localPosition = new Vector2(
            wing1DefaultPos.x,
            wing1DefaultPos.y + bodyAnimPosition);

        // 翅の移動
        wing2Image.transform.localPosition = new Vector2(
            wing2DefaultPos.x,
            wing2DefaultPos.y + bodyAnimPosition);
    }
}
