/*
 * Draws a moth from separately sprited body parts and animates its two wings on top of the
 * behaviour inherited from InsectImageBase. Initialize loads the wing sprites after the base
 * parts. UpdateDefaultPosition returns the wings to their serialized pose. The two animation
 * overrides then squash each wing horizontally and shift it sideways from that pose. While
 * standing the wings flap only briefly in each cycle. While walking they flap continuously, and
 * the whole image also bobs and tilts.
 */
using UnityEngine;
using UnityEngine.UI;

public class InsectImageMoth : InsectImageBase
{
    [SerializeField] protected Image wing1Image;
    [SerializeField] protected Image wing2Image;
    
    /// <summary>
    /// Rest pose for each wing. Both animation methods compute their offsets from these values
    /// rather than from the wing's current transform, so the offsets never build up from frame to
    /// frame.
    /// </summary>
    [SerializeField] protected Vector2 wing1DefaultPos;
    [SerializeField] protected Vector2 wing2DefaultPos;

    [SerializeField] protected float wing1DefaultRotate;
    [SerializeField] protected float wing2DefaultRotate;
    
    public override void Initialize(string partsImageDir, int imageSize)
    {
        // The base setup runs first, so anything it prepares is in place before the wing sprites
        // are assigned by their PartsType index.
        base.Initialize(partsImageDir, imageSize);

        SetPartsImageSprite(wing1Image, (int)PartsType.WING_1);
        SetPartsImageSprite(wing2Image, (int)PartsType.WING_2);
    }
    
    public override void UpdateDefaultPosition()
    {
        base.UpdateDefaultPosition();
        
        // When the image is mirrored, the rest angle is negated; a rest angle of 15 becomes -15.
        var wing1Angle = isReverse ? -wing1DefaultRotate : wing1DefaultRotate;
        var wing2Angle = isReverse ? -wing2DefaultRotate : wing2DefaultRotate;
        
        wing1Image.transform.rotation = Quaternion.Euler(0, 0, wing1Angle);
        wing2Image.transform.rotation = Quaternion.Euler(0, 0, wing2Angle);

        wing1Image.transform.localPosition = wing1DefaultPos;
        wing2Image.transform.localPosition = wing2DefaultPos;
        
        // Clears any horizontal squash left over from an animation frame.
        wing1Image.transform.localScale = new Vector2(1, 1);
        wing2Image.transform.localScale = new Vector2(1, 1);
    }
    
    public override void UpdateColor(Color color)
    {
        base.UpdateColor(color);

        SetPartsImageColor(wing1Image, color);
        SetPartsImageColor(wing2Image, color);
    }
    
    /// <summary>
    /// Fixed values that the moth returns for the base class's movement getters.
    /// </summary>
    public override float GetMoveX()
    {
        return 200;
    }
    
    public override float GetMoveTime()
    {
        return 5;
    }
    
    //swing wings
    protected override void UpdateStandingAnimationInner(float time)
    {
        var wingScaleXTime = 0.1f;
        var moveTime = 0.5f;
        // The standing animation runs on a 3-second cycle, and the wings move only during its
        // first 0.5 seconds. At time 6.3 the cycle position is 0.3, so the wings animate; at time
        // 7.2 it is 1.2, so they keep their last frame.
        var timeInCycle = time % 3;

        if (timeInCycle < moveTime)
        {
            var scaleMax = 0.06f;
            var scaleX = AnimationUtil.GetPingPongValue(time, moveTime, scaleMax);
            var absScaleX = scaleX / 2;
            
            //translate
            var maxDiff = 100 * defaultScale * scaleX / 4;
            
            // Each wing narrows by scaleX and moves right by 100 * defaultScale * scaleX / 4. With
            // scaleX 0.06 and defaultScale 1, the width is 0.94 and the shift is 1.5 units.
            wing1Image.transform.localScale = new Vector2(1 - scaleX, 1);
            wing1Image.transform.localPosition = new Vector2(wing1DefaultPos.x + maxDiff, wing1DefaultPos.y);

            wing2Image.transform.localScale = new Vector2(1 - scaleX, 1);
            wing2Image.transform.localPosition = new Vector2(wing2DefaultPos.x + maxDiff, wing2DefaultPos.y);
        }
    }
    
    //wave mothImage and swing wings
    protected override void UpdateWalkingAnimationInner(float time)
    {
        // The vertical bob is centred on zero by subtracting half of maxDiff. With defaultScale 1,
        // maxDiff is 3, so if the ping-pong value runs from 0 to 3 the image moves between -1.5
        // and 1.5.
        var maxDiff = 3 * defaultScale;
        var moveValue = -maxDiff / 2 + AnimationUtil.GetPingPongValue(time, 1, maxDiff);
        transform.transform.localPosition = new Vector2(transform.localPosition.x, moveValue);
        
        //for wings
        wing1Image.transform.localPosition = new Vector2(wing1DefaultPos.x, wing1DefaultPos.y + moveValue);
        wing2Image.transform.localPosition = new Vector2(wing2DefaultPos.x, wing2DefaultPos.y + moveValue);

        // The body tilt angle comes from the base helper, with 10 passed in.
        var angle = GetBodyRotateZ(10f);
        transform.rotation = Quaternion.Euler(0, 0, angle);
        
        var wingScaleXTime = 0.12f;
        var moveTime = 0.5f;
        var frameTime = moveTime / 2;
        // Adding a quarter second, which is half of moveTime, offsets the flap phase against the
        // raw time. The amplitude here is 0.12, twice the standing value, and no cycle check
        // applies, so the flapping never stops while walking.
        var scaleX = AnimationUtil.GetPingPongValue(time + frameTime, moveTime, wingScaleXTime);
        var absScaleX = scaleX / 2;
        
        //translate
        var maxDiff2 = 100 * defaultScale * scaleX / 4;
        
        // With scaleX 0.12 and defaultScale 1, each wing is drawn at 0.88 width and shifted 3
        // units right of its rest x.
        wing1Image.transform.localScale = new Vector2(1 - scaleX, 1);
        wing1Image.transform.localPosition = new Vector2(wing1DefaultPos.x + maxDiff2, wing1DefaultPos.y);

        wing2Image.transform.localScale = new Vector2(1 - scaleX, 1);
        wing2Image.transform.localPosition = new Vector2(wing2DefaultPos.x + maxDiff2, wing2DefaultPos.y);
    }
}
