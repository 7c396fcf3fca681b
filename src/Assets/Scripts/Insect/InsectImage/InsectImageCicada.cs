/*
 * Cicada variant with two wing parts and a movement range of 250 over 5 seconds. Standing bobs the
 * body and one wing. Walking bobs and tilts the whole cicada while the wings flutter around the
 * tilt.
 */
using UnityEngine;
using UnityEngine.UI;

public class InsectImageCicada : InsectImageBase
{
    //羽1
    [SerializeField]
    protected Image wing1Image;
    //羽2
    [SerializeField]
    protected Image wing2Image;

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

        //羽の角度を初期化
        wing1Image.transform.rotation = Quaternion.Euler(0, 0, 0);
        // Wing world rotations are zeroed to clear the flutter angles left by walking.
        wing2Image.transform.rotation = Quaternion.Euler(0, 0, 0);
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
        return 250f;
    }

    //移動時間を返す
    public override float GetMoveTime()
    {
        return 5f;
    }

    //立ち状態のアニメーションを更新
    protected override void UpdateStandingAnimationInner(float time)
    {
        float bodyMoveLength = 3f * defaultScale;
        float bodyPosY = -bodyMoveLength / 2f + AnimationUtil.GetPingPongValue(time, 1f, bodyMoveLength);
        bodyImage.transform.localPosition = new Vector2(bodyImage.transform.localPosition.x, bodyPosY);

        // Only wing2 follows the body bob here; wing1 keeps its position.
        wing2Image.transform.localPosition = new Vector2(wing2Image.transform.localPosition.x, bodyPosY);
    }

    //歩行中状態のアニメーションを更新
    protected override void UpdateWalkingAnimationInner(float time)
    {
        // A smaller bob than in the other states: with defaultScale 1 the length is 2 and the
        // offset is -1.
        float bodyMoveLength = 2f * defaultScale;
        float bodyPosY = -bodyMoveLength / 2f + AnimationUtil.GetPingPongValue(time, 1f, bodyMoveLength);
        transform.localPosition = new Vector2(bodyImage.transform.localPosition.x, bodyPosY);

        const float bodyRotateZ = 20f;
        // A fixed tilt of 20: -20 unreversed and 20 reversed.
        float rotateZ = GetBodyRotateZ(bodyRotateZ);
        transform.rotation = Quaternion.Euler(0, 0, rotateZ);

        const float wingImageRotateZ = 5f;
        const float limitRotate = 0f;
        float wingImageRotateZValue = AnimationUtil.GetPingPongValue(time, 0.1f, wingImageRotateZ);
        // limitRotate is 0, so the wings sit at the body tilt plus or minus the flutter value; for
        // example, a tilt of -20 and a value of 3 give -23 and -17.
        wing1Image.transform.rotation = Quaternion.Euler(0, 0, rotateZ - limitRotate - wingImageRotateZValue);
        wing2Image.transform.rotation = Quaternion.Euler(0, 0, rotateZ + limitRotate + wingImageRotateZValue);
    }
}
