/*
 * Adds a tail and two legs to BirdImageBase and overrides its per-state animation hooks.
 * Initialize loads the extra sprites after the base setup. UpdateColor tints them along with the
 * base parts. Standing bobs only bodyImage, while walking moves this object's whole transform as a
 * hop. Bath and dive hide the legs and flying angles them; ResetDisplay restores their visibility
 * and zero rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class BirdImageSuzume : BirdImageBase
{
    [SerializeField]
	protected Image tailImage;
    [SerializeField]
    protected int tailImageIndex;
    
    [SerializeField]
	protected Image leg1Image;
    [SerializeField]
    protected int leg1ImageIndex;
    [SerializeField]
    protected Vector2 defaultLeg1Position;
    [SerializeField]
    protected Vector2 flyingLeg1Position;

    [SerializeField]
	protected Image leg2Image;
    [SerializeField]
    protected int leg2ImageIndex;
    [SerializeField]
    protected Vector2 defaultLeg2Position;
    [SerializeField]
    protected Vector2 flyingLeg2Position;

    [SerializeField]
    protected float flyingLegRotation;
    
    public override void Initialize(string partsImageDir, int imageSize)
    {
        // The base receives partsImageDir and imageSize first, because SetPartsImageSprite is
        // given only the target Image and a fixed part index.
        base.Initialize(partsImageDir, imageSize);

        SetPartsImageSprite(leg1Image, 11);
        SetPartsImageSprite(leg2Image, 12);
        SetPartsImageSprite(tailImage, 21);
    }

    public override void ResetDisplay()
    {
        base.ResetDisplay();

        // Reactivates the legs hidden by the bath or dive hooks. The zero rotations below clear
        // the flying leg angle.
        tailImage.gameObject.SetActive(true);
        leg1Image.gameObject.SetActive(true);
        leg2Image.gameObject.SetActive(true);

        tailImage.transform.rotation = Quaternion.Euler(0, 0, 0);
        leg1Image.transform.rotation = Quaternion.Euler(0, 0, 0);
        leg2Image.transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    public override void UpdateColor(Color color)
    {
        base.UpdateColor(color);

        tailImage.color = color;
        leg1Image.color = color;
        leg2Image.color = color;
    }

    public override void UpdateDefaultPosition()
    {
        // Only the legs switch between the default and flying pairs; the base is not called here.
        leg1Image.transform.localPosition = defaultLeg1Position;
        leg2Image.transform.localPosition = defaultLeg2Position;
    }

    public override void UpdateFlyingPosition()
    {
        leg1Image.transform.localPosition = flyingLeg1Position;
        leg2Image.transform.localPosition = flyingLeg2Position;
    }


    protected override void UpdateStandingAnimationInner(float time)
    {
        float baseHeight = 5f * defaultScale;
        // With defaultScale 1, baseHeight is 5 and the offset is shifted down by 2.5.
        float yValue = -baseHeight / 2 + AnimationUtil.GetPingPongValue(time, 0.5f, baseHeight);

        bodyImage.transform.localPosition = new Vector2(bodyImage.transform.localPosition.x, yValue);
    }

    protected override void UpdateWalkingAnimationInner(float time)
    {
        float baseHeight = 15f * defaultScale;
        // No half-height shift is applied here, unlike the standing animation. With defaultScale 1
        // the y value is the raw ping-pong output for height 15 and period 0.4.
        float yValue = AnimationUtil.GetPingPongValue(time, 0.4f, baseHeight);

        // Writes this component's own transform, not bodyImage, so every child part rises and
        // falls together.
        transform.localPosition = new Vector2(transform.localPosition.x, yValue);
    }

    protected override void UpdateBathAnimationInner(float time)
    {
        base.UpdateBathAnimationInner(time);

        // The legs stay hidden after the base bath step until ResetDisplay reactivates them.
        leg1Image.gameObject.SetActive(false);
        leg2Image.gameObject.SetActive(false);
    }

    protected override void UpdateDiveAnimationInner(float time, bool isStart)
    {
        base.UpdateDiveAnimationInner(time, isStart);

        leg1Image.gameObject.SetActive(false);
        leg2Image.gameObject.SetActive(false);
    }

    protected override void UpdateFlyAnimationInner(float time)
    {
        base.UpdateFlyAnimationInner(time);

        // Both legs take the same angle from flyingLegRotation, written to world rotation.
        float rotValue = GetRotateValue(flyingLegRotation);
        leg1Image.transform.rotation = Quaternion.Euler(0, 0, rotValue);
        leg2Image.transform.rotation = Quaternion.Euler(0, 0, rotValue);
    }
}
