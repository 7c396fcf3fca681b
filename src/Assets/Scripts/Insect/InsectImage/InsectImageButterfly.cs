/*
 * Butterfly variant with two wing parts that share one rest position from the prefab, and a
 * movement range of 200 over 5 seconds. Its animations squash and stretch the wings in opposite
 * directions. Walking also bobs and tilts the whole butterfly, while standing moves only the
 * wings.
 */
using UnityEngine;
using UnityEngine.UI;

public class InsectImageButterfly : InsectImageBase
{
    //羽1
    [SerializeField]
    protected Image wing1Image;
    //羽2
    [SerializeField]
    protected Image wing2Image;
    //羽の初期ポジション
    [SerializeField]
    protected Vector2 originWingPos;

    //初期化
    public override void Initialize(string partsImageDir, int imageSize)
    {
        base.Initialize(partsImageDir, imageSize);

        //羽の画像を設定
        SetPartsImageSprite(wing1Image, 41);
        SetPartsImageSprite(wing2Image, 42);
    }

    //デフォルトの位置を更新
    public override void UpdateDefaultPosition()
    {
        base.UpdateDefaultPosition();

        //羽を初期化
        wing1Image.transform.localPosition = originWingPos;
        // Wing scales are reset to 1 because both animations leave them stretched.
        wing1Image.transform.localScale = new Vector2(1f, 1f);
        wing2Image.transform.localPosition = originWingPos;
        wing2Image.transform.localScale = new Vector2(1f, 1f);
    }

    //色を変更
    public override void UpdateColor(Color color)
    {
        base.UpdateColor(color);

        //羽部品の色を更新
        SetPartsImageColor(wing1Image, color);
        SetPartsImageColor(wing2Image, color);
    }

    //移動可能な横幅を返す
    public override float GetMoveX()
    {
        return 200f;
    }

    //移動時間を返す
    public override float GetMoveTime()
    {
        return 5f;
    }

    //立ち状態のアニメーションを更新
    protected override void UpdateStandingAnimationInner(float time)
    {
        const float scaleLimit = 0.05f;
        float scaleXAdjustValue = AnimationUtil.GetPingPongValue(time, 1f, scaleLimit);
        // The vertical change is half the horizontal one: with a value of 0.04, wing1's X grows by
        // 0.04 and its Y shrinks by 0.02.
        float scaleYAdjustValue = scaleXAdjustValue / 2f;

        const float wingPosWidthLimit = 100f;
        const float wingPosHeightLimit = 100f;
        // The offsets follow the scale change. With defaultScale 1 and a value of 0.04,
        // wingWidthValue is 100 * 1 * 0.04 / 2 = 2 and wingHeightValue is 100 * 0.02 / 2 = 1.
        float wingWidthValue = wingPosWidthLimit * defaultScale * scaleXAdjustValue / 2f;
        float wingHeightValue = wingPosHeightLimit * defaultScale * scaleYAdjustValue / 2f;

        // wing1 widens and shifts right and down, while wing2 narrows and shifts left and up by
        // the same amounts.
        wing1Image.transform.localScale = new Vector2(1f + scaleXAdjustValue, 1f - scaleYAdjustValue);
        wing1Image.transform.localPosition = new Vector2(originWingPos.x + wingWidthValue, originWingPos.y - wingHeightValue);
        wing2Image.transform.localScale = new Vector2(1f - scaleXAdjustValue, 1f + scaleYAdjustValue);
        wing2Image.transform.localPosition = new Vector2(originWingPos.x - wingWidthValue, originWingPos.y + wingHeightValue);
    }

    //歩行中状態のアニメーションを更新
    protected override void UpdateWalkingAnimationInner(float time)
    {
        const float scaleLimit = 0.1f;

        const float timeOffset = 1f;
        var offsetTime = timeOffset / 2f;

        // The wings are sampled at time + 0.5, while the body bob below uses the unshifted time.
        float scaleXAdjustValue = AnimationUtil.GetPingPongValue(time + offsetTime, timeOffset, scaleLimit);
        float scaleYAdjustValue = scaleXAdjustValue / 2f;

        const float wingPosWidthLimit = 100f;
        const float wingPosHeightLimit = 100f;
        float wingWidthValue = wingPosWidthLimit * defaultScale * scaleXAdjustValue / 2f;
        float wingHeightValue = wingPosHeightLimit * defaultScale * scaleYAdjustValue / 2f;

        wing1Image.transform.localScale = new Vector2(1f + scaleXAdjustValue, 1f - scaleYAdjustValue);
        wing1Image.transform.localPosition = new Vector2(originWingPos.x + wingWidthValue, originWingPos.y - wingHeightValue);
        wing2Image.transform.localScale = new Vector2(1f - scaleXAdjustValue, 1f + scaleYAdjustValue);
        wing2Image.transform.localPosition = new Vector2(originWingPos.x - wingWidthValue, originWingPos.y + wingHeightValue);

        float bodyMoveLength = 3f * defaultScale;
        float bodyPosY = -bodyMoveLength / 2f + AnimationUtil.GetPingPongValue(time, 1f, bodyMoveLength);
        // The root's X is taken from the body image's local X, not from the root's own position.
        transform.localPosition = new Vector2(bodyImage.transform.localPosition.x, bodyPosY);

        const float bodyRotateZ = 10f;
        // The constant is negated before GetBodyRotateZ, so the tilt is opposite to the bee's and
        // cicada's: 10 unreversed and -10 reversed.
        float rotateZ = GetBodyRotateZ(-bodyRotateZ);
        transform.rotation = Quaternion.Euler(0, 0, rotateZ);
    }
}
