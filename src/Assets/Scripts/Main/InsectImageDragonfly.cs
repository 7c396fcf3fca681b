/*
 * Drives the dragonfly picture on top of InsectImageBase. Initialize loads sprites for two lower
 * and two upper wing images, UpdateColor tints them, and UpdateDefaultPosition clears their
 * rotation and scale. The two animation hooks rewrite the wings from the elapsed time: a short
 * flutter while standing, and a continuous alternating beat while walking that also bobs and tilts
 * the whole object. Each override calls its base method first, so the shared parts are handled
 * before the wings.
 */
using UnityEngine;

/// <summary>
/// トンボの画像
/// </summary>
public class InsectImageDragonfly : InsectImageBase
{
    /// <summary>
    /// 後翅1の画像
    /// </summary>
    [SerializeField]
    protected UnityEngine.UI.Image lowWing1Image;

    /// <summary>
    /// 後翅2の画像
    /// </summary>
    [SerializeField]
    protected UnityEngine.UI.Image lowWing2Image;

    /// <summary>
    /// 前翅1の画像
    /// </summary>
    [SerializeField]
    protected UnityEngine.UI.Image highWing1Image;

    /// <summary>
    /// 前翅2の画像
    /// </summary>
    [SerializeField]
    protected UnityEngine.UI.Image highWing2Image;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="partsImageDir">パーツ画像の場所</param>
    /// <param name="imageSize">画像のサイズ</param>
    public override void Initialize(string partsImageDir, int imageSize)
    {
        base.Initialize(partsImageDir, imageSize);

        // 後翅
        SetPartsImageSprite(lowWing1Image, 41);

        // 後翅
        SetPartsImageSprite(lowWing2Image, 42);

        // 前翅
        SetPartsImageSprite(highWing1Image, 51);

        // 前翅
        SetPartsImageSprite(highWing2Image, 52);
    }

    /// <summary>
    /// デフォルト位置の更新
    /// </summary>
    public override void UpdateDefaultPosition()
    {
        // The wings are reset after the base because both animation hooks leave wing scales at
        // whatever value they last wrote.
        base.UpdateDefaultPosition();

        // Transform.rotation is the world rotation, so this zeroes each wing's absolute angle even
        // while the parent object is tilted.
        lowWing1Image.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        lowWing2Image.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

        highWing1Image.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        highWing2Image.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

        lowWing1Image.transform.localScale = new Vector2(1f, 1f);
        lowWing2Image.transform.localScale = new Vector2(1f, 1f);

        highWing1Image.transform.localScale = new Vector2(1f, 1f);
        highWing2Image.transform.localScale = new Vector2(1f, 1f);
    }

    /// <summary>
    /// 色の更新
    /// </summary>
    /// <param name="color">色</param>
    public override void UpdateColor(Color color)
    {
        base.UpdateColor(color);

        // 後翅
        SetPartsImageColor(lowWing1Image, color);

        // 後翅
        SetPartsImageColor(lowWing2Image, color);

        // 前翅
        SetPartsImageColor(highWing1Image, color);

        // 前翅
        SetPartsImageColor(highWing2Image, color);
    }

    /// <summary>
    /// 横方向の移動量の取得
    /// </summary>
    /// <returns>横方向の移動量</returns>
    public override float GetMoveX()
    {
        // Larger than any other insect here; the others return 100 or 150.
        return 300f;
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
        // 翅の拡大縮小

        float maxScale = 0.1f;

        float halfTime = 0.2f;

        // The flutter plays only in the first 0.2 seconds of every 3-second cycle: time 6.1 gives
        // 0.1 and animates, while time 6.5 gives 0.5 and leaves the wings as they were.
        float currentTime = time % (3f);

        if (currentTime < halfTime)
        {
            float value = AnimationUtil.GetPingPongValue(
                time, halfTime, maxScale);

            // Lower wings shrink vertically while upper wings stretch by the same amount.
            lowWing1Image.transform.localScale = new Vector2(1f, 1f - value);
            lowWing2Image.transform.localScale = new Vector2(1f, 1f - value);

            highWing1Image.transform.localScale = new Vector2(1f, 1f + value);
            highWing2Image.transform.localScale = new Vector2(1f, 1f + value);
        }
    }

    /// <summary>
    /// 移動アニメーションの更新の内部処理
    /// </summary>
    /// <param name="time">経過時間</param>
    protected override void UpdateWalkingAnimationInner(float time)
    {
        // 体の上下移動

        float range = 2f * defaultScale;

        // With defaultScale 1 the range is 2, so the offset is -1 plus the helper's value.
        float bodyAnimPosition = -range / 2f
            + AnimationUtil.GetPingPongValue(time, 1f, range);

        // This moves the whole object rather than only the body image, with x taken from the body
        // image's local position.
        transform.transform.localPosition =
            new Vector2(bodyImage.transform.localPosition.x, bodyAnimPosition);

        // 体の回転

        float rotateZ = GetBodyRotateZ(15f);

        // 回転
        transform.rotation = Quaternion.Euler(
            0f, 0f, rotateZ);

        // 翅の拡大縮小

        float maxScale = 0.2f;

        float halfTime = 0.2f;

        // One beat lasts 0.4 seconds split into two 0.2-second halves: time 1.3 gives 0.1 and
        // takes the first branch, and time 1.5 gives 0.3 and takes the second.
        float currentTime = time % (halfTime * 2f);

        if (currentTime < halfTime)
        {
            float value = AnimationUtil.GetPingPongValue(
                currentTime, halfTime, maxScale);

            // In this half the first lower wing and the second upper wing stretch while the other
            // two shrink.
            lowWing1Image.transform.localScale = new Vector2(1f, 1f + value);
            lowWing2Image.transform.localScale = new Vector2(1f, 1f - value);

            highWing1Image.transform.localScale = new Vector2(1f, 1f - value);
            highWing2Image.transform.localScale = new Vector2(1f, 1f + value);
        }
        else
        {
            // The second half passes the time since that half began and swaps the signs, so each
            // wing alternates between stretching and shrinking every 0.2 seconds.
            float value = AnimationUtil.GetPingPongValue(
                currentTime - halfTime, halfTime, maxScale);

            lowWing1Image.transform.localScale = new Vector2(1f, 1f - value);
            lowWing2Image.transform.localScale = new Vector2(1f, 1f + value);

            highWing1Image.transform.localScale = new Vector2(1f, 1f + value);
            highWing2Image.transform.localScale = new Vector2(1f, 1f - value);
        }
    }
}
