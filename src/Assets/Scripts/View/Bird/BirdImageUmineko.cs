/*
 * Bird variant that adds two leg parts and a tail to the base bird image, plus rest and flying leg
 * positions set in the prefab. ResetDisplay reactivates the extra parts and clears their rotation.
 * The bath and dive animations hide the legs, and the fly animation turns both legs to one fixed
 * angle. Standing bobs the body image, and walking also rotates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BirdImageUmineko : BirdImageBase
{
    //尻尾
    [SerializeField]
    protected Image tailImage;
    [SerializeField]
    protected int tailImageIndex;

    //足1
    [SerializeField]
    protected Image leg1Image;
    [SerializeField]
    protected int leg1ImageIndex;
    [SerializeField]
    protected Vector2 defaultLeg1Position;
    [SerializeField]
    protected Vector2 flyingLeg1Position;

    //足2
    [SerializeField]
    protected Image leg2Image;
    [SerializeField]
    protected int leg2ImageIndex;
    [SerializeField]
    protected Vector2 defaultLeg2Position;
    [SerializeField]
    protected Vector2 flyingLeg2Position;

    //飛翔時回転
    [SerializeField]
    protected float flyingLegRotation;

    //初期化
    public override void Initialize(string partsImageDir, int imageSize)
    {
        // After the base setup, the legs and tail get sprite numbers 11, 12 and 21.
        base.Initialize(partsImageDir, imageSize);

        //足1
        SetPartsImageSprite(leg1Image, 11);
        //足2
        SetPartsImageSprite(leg2Image, 12);
        //尻尾
        SetPartsImageSprite(tailImage, 21);
    }

    //画像の初期状態化
    public override void ResetDisplay()
    {
        base.ResetDisplay();

        //アクティブ状態化
        leg1Image.gameObject.SetActive(true);
        leg2Image.gameObject.SetActive(true);
        tailImage.gameObject.SetActive(true);

        //回転を初期状態化
        leg1Image.transform.rotation = Quaternion.Euler(0, 0, 0);
        // Rotations are cleared because the fly animation leaves both legs turned.
        leg2Image.transform.rotation = Quaternion.Euler(0, 0, 0);
        tailImage.transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    //画像の色の更新
    public override void UpdateColor(Color color)
    {
        base.UpdateColor(color);

        leg1Image.color = color;
        leg2Image.color = color;
        tailImage.color = color;
    }

    //デフォルトの位置を更新
    public override void UpdateDefaultPosition()
    {
        // Unlike the insect images, this override does not call the base version; it only moves
        // the legs to their rest positions.
        leg1Image.transform.localPosition = defaultLeg1Position;
        leg2Image.transform.localPosition = defaultLeg2Position;
    }

    //飛翔時の足の位置を更新
    public override void UpdateFlyingPosition()
    {
        // Together with UpdateDefaultPosition, this switches the legs between the two prefab-set
        // positions.
        leg1Image.transform.localPosition = flyingLeg1Position;
        leg2Image.transform.localPosition = flyingLeg2Position;
    }

    //立ち状態のアニメーションを更新
    protected override void UpdateStandingAnimationInner(float time)
    {
        float bodyMoveLength = 5f * defaultScale;
        // With defaultScale 1 the body bobs over a length of 5, offset by -2.5.
        float bodyPosY = -bodyMoveLength / 2f + AnimationUtil.GetPingPongValue(time, 0.65f, bodyMoveLength);
        bodyImage.transform.localPosition = new Vector2(bodyImage.transform.localPosition.x, bodyPosY);
    }

    //歩行中状態のアニメーションを更新
    protected override void UpdateWalkingAnimationInner(float time)
    {
        float bodyMoveLength = 5f * defaultScale;
        float bodyPosY = -bodyMoveLength / 2f + AnimationUtil.GetPingPongValue(time, 0.5f, bodyMoveLength);
        bodyImage.transform.localPosition = new Vector2(bodyImage.transform.localPosition.x, bodyPosY);

        const float bodyRotateZ = 10f;
        float bodyRotateZValue = AnimationUtil.GetPingPongValue(time, 0.5f, bodyRotateZ);
        // The angle passes through GetRotateValue and is applied only to the body image's world
        // rotation, so the rest of the bird does not tilt.
        float rotateZ = GetRotateValue(bodyRotateZValue);
        bodyImage.transform.rotation = Quaternion.Euler(0, 0, rotateZ);
    }

    //お風呂に入る状態のアニメーションを更新
    protected override void UpdateBathAnimationInner(float time)
    {
        base.UpdateBathAnimationInner(time);

        //非アクティブ状態化
        leg1Image.gameObject.SetActive(false);
        leg2Image.gameObject.SetActive(false);
    }

    //飛び込みのアニメーションを更新
    protected override void UpdateDiveAnimationInner(float time, bool isStart)
    {
        base.UpdateDiveAnimationInner(time, isStart);

        //非アクティブ状態化
        leg1Image.gameObject.SetActive(false);
        leg2Image.gameObject.SetActive(false);
    }

    //飛行中状態のアニメーションを更新
    protected override void UpdateFlyAnimationInner(float time)
    {
        base.UpdateFlyAnimationInner(time);

        // Both legs share one angle, taken from the prefab value passed through GetRotateValue.
        float legRotateZ = GetRotateValue(flyingLegRotation);
        leg1Image.transform.rotation = Quaternion.Euler(0, 0, legRotateZ);
        leg2Image.transform.rotation = Quaternion.Euler(0, 0, legRotateZ);
    }
}
