/*
 * Ant variant of the insect image. It keeps the base sprites and colors and uses its own movement
 * range of 100 over 5 seconds. Its animations bob the body and swing the two sensor parts in
 * opposite directions.
 */
using UnityEngine;
using UnityEngine.UI;

public class InsectImageAnt : InsectImageBase
{
    public override void Initialize(string partsImageDir, int imageSize)
    {
        base.Initialize(partsImageDir, imageSize);
    }

    //デフォルトの位置を更新
    public override void UpdateDefaultPosition()
    {
        // The base resets scale and rotations first; then the sensors' world rotations are zeroed
        // to clear the angles the animations left.
        base.UpdateDefaultPosition();

        //感覚器の回転を初期化
        sensor1Image.transform.rotation = Quaternion.Euler(0, 0, 0);
        sensor2Image.transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    //色を変更
    public override void UpdateColor(Color color)
    {
        base.UpdateColor(color);
    }

    //移動可能な横幅を返す
    public override float GetMoveX()
    {
        return 100f;
    }

    //移動時間を返す
    public override float GetMoveTime()
    {
        return 5f;
    }

    //立ち状態のアニメーションを更新
    protected override void UpdateStandingAnimationInner(float time)
    {
        // With imageSize 100, defaultScale is 1, so the length is 3 and the body Y is -1.5 plus
        // the ping-pong value. That centers the bob on zero if the value runs from 0 to the
        // length.
        float bodyMoveLength = 3f * defaultScale;
        float bodyPosY = -bodyMoveLength / 2f + AnimationUtil.GetPingPongValue(time, 1f, bodyMoveLength);
        bodyImage.transform.localPosition = new Vector2(bodyImage.transform.localPosition.x, bodyPosY);

        const float rotZ = 30f;
        float rotZValue = AnimationUtil.GetPingPongValue(time, 1f, rotZ);
        // The sensors get opposite signs, so they swing symmetrically.
        sensor1Image.transform.rotation = Quaternion.Euler(0f, 0f, -rotZValue);
        sensor2Image.transform.rotation = Quaternion.Euler(0f, 0f, rotZValue);
    }
    
    //歩行中状態のアニメーションを更新
    protected override void UpdateWalkingAnimationInner(float time)
    {
        float bodyMoveLength = 3f * defaultScale;
        float bodyPosY = -bodyMoveLength / 2f + AnimationUtil.GetPingPongValue(time, 1f, bodyMoveLength);

        const float bodyRotateZ = 5f;
        float bodyRotateZValue = AnimationUtil.GetPingPongValue(time, 1f, bodyRotateZ);
        // GetBodyRotateZ negates the tilt unless the ant is reversed, so a mirrored ant tilts the
        // other way.
        float rotateZ = GetBodyRotateZ(bodyRotateZValue);
        transform.rotation = Quaternion.Euler(0f, 0f, rotateZ);

        bodyImage.transform.localPosition = new Vector2(bodyImage.transform.localPosition.x, bodyPosY);

        const float sensorImageRotateZ = 30f;
        float sensorImageRotateZValue = AnimationUtil.GetPingPongValue(time, 1f, sensorImageRotateZ);
        // Sensor rotation is set in world space, so the body tilt is added to keep the sensors
        // turning with the tilted ant.
        sensor1Image.transform.rotation = Quaternion.Euler(0f, 0f, rotateZ + -sensorImageRotateZValue);
        sensor2Image.transform.rotation = Quaternion.Euler(0f, 0f, rotateZ + sensorImageRotateZValue);
    }
}
