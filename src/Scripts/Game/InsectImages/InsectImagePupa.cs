/*
 * Shows a pupa as a single body image that neither travels nor has extra parts. Its only motion is
 * a brief vertical stretch of the body at the start of every 3-second cycle. The walking animation
 * reuses that same stretch.
 */
using UnityEngine;

public class InsectImagePupa : InsectImageBase
{
    public override void Initialize(string partsImageDir, int imageSize)
    {
        base.Initialize(partsImageDir, imageSize);
    }
    
    public override void UpdateDefaultPosition()
    {
        base.UpdateDefaultPosition();
    }
    
    public override void UpdateColor(Color color)
    {
        base.UpdateColor(color);
    }
    
    /// <summary>
    /// No horizontal movement, paired with a 60 returned by the time getter.
    /// </summary>
    public override float GetMoveX()
    {
        return 0;
    }

    public override float GetMoveTime()
    {
        return 60;
    }

    //wave scaleY
    protected override void UpdateStandingAnimationInner(float time)
    {
        var scaleYMax = 0.1f;
        var shortTime = 0.2f;
        // The stretch lasts only the first 0.2 seconds of each 3-second cycle. At time 6.1 the
        // body stretches; at time 4.0 it keeps the last scale it was given.
        var timeInCycle = time % 3;

        if (timeInCycle < shortTime)
        {
            var  scaleY = AnimationUtil.GetPingPongValue(time, shortTime, scaleYMax);
            bodyImage.transform.localScale = new Vector2(1, 1 + scaleY);
        }
    }
    
    protected override void UpdateWalkingAnimationInner(float time)
    {
        UpdateStandingAnimationInner(time);
    }
}
