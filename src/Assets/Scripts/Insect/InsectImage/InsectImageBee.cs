/*
 * Bee variant that adds two wing parts, with rest positions and angles set in the prefab, and a
 * movement range of 250 over 5 seconds. Standing bobs the body and moves the wings with it.
 * Walking bobs and tilts the whole bee while beating the wings around the tilt.
 */
using UnityEngine;
using UnityEngine.UI;

public class InsectImageBee : InsectImageBase
{
    //羽1
    [SerializeField]
    protected Image wing1Image;
    //羽2
    [SerializeField]
    protected Image wing2Image;
    //羽デフォルトポジション1
    [SerializeField]
    protected Vector2 wing1DefaultPos;
    //羽デフォルトポジション2
    [SerializeField]
    protected Vector2 wing2DefaultPos;
    //羽デフォルト角度1
    [SerializeField]
    protected float wing1DefaultRotate;
    //羽デフォルト角度2
    [SerializeField]
    protected float wing2DefaultRotate;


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

        //羽の角度を取得
        float wing1Rotate = isReverse ? -wing1DefaultRotate : wing1DefaultRotate;
        // Default wing angles are negated when the bee is reversed, so the rest pose mirrors with
        // the flipped image; for example, 20 becomes -20.
        float wing2Rotate = isReverse ? -wing2DefaultRotate : wing2DefaultRotate;

        //羽の角度を初期化
        wing1Image.transform.rotation = Quaternion.Euler(0, 0, wing1Rotate);
        // These are world rotations, so after the base resets the root to zero the angles are
        // absolute.
        wing2Image.transform.rotation = Quaternion.Euler(0, 0, wing2Rotate);

        //羽の位置を初期化
        wing1Image.transform.localPosition = wing1DefaultPos;
        wing2Image.transform.localPosition = wing2DefaultPos;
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
        float bodyPosY = -bodyMoveLength / 2f + AnimationUtil.GetPingPongValue(time, 0.8f, bodyMoveLength);
        bodyImage.transform.localPosition = new Vector2(bodyImage.transform.localPosition.x, bodyPosY);

        // The wings get their rest position plus the body's Y offset, so they stay attached while
        // it bobs.
        wing1Image.transform.localPosition = new Vector2(wing1DefaultPos.x, wing1DefaultPos.y + bodyPosY);
        wing2Image.transform.localPosition = new Vector2(wing2DefaultPos.x, wing2DefaultPos.y + bodyPosY);
    }

    //歩行中状態のアニメーションを更新
    protected override void UpdateWalkingAnimationInner(float time)
    {
        float bodyMoveLength = 3f * defaultScale;
        float bodyPosY = -bodyMoveLength / 2f + AnimationUtil.GetPingPongValue(time, 1f, bodyMoveLength);
        // While walking, the whole bee bobs instead of only the body, and X keeps the root's
        // current position.
        transform.localPosition = new Vector2(transform.localPosition.x, bodyPosY);

        const float bodyRotateZ = 10f;
        // A fixed tilt of 10, not animated: -10 unreversed and 10 reversed.
        float rotateZ = GetBodyRotateZ(bodyRotateZ);
        transform.rotation = Quaternion.Euler(0, 0, rotateZ);

        const float wingImageRotateZ = 10f;
        float wingImageRotateZValue = AnimationUtil.GetPingPongValue(time, 0.1f, wingImageRotateZ);
        const float limitRotate = 5f;
        float wing1Rotate = isReverse ? -wing1DefaultRotate : wing1DefaultRotate;
        float wing2Rotate = isReverse ? -wing2DefaultRotate : wing2DefaultRotate;
        // Each wing combines the body tilt, an opposite 5 offset, the beat value with opposite
        // sign, and its mirrored default angle. For example, with tilt -10, beat 4 and default 20,
        // wing1 is -10 - 5 - 4 + 20 = 1.
        wing1Image.transform.rotation = Quaternion.Euler(0, 0, rotateZ + -limitRotate - wingImageRotateZValue + wing1Rotate);
        wing2Image.transform.rotation = Quaternion.Euler(0, 0, rotateZ + limitRotate + wingImageRotateZValue + wing2Rotate);
    }
}
