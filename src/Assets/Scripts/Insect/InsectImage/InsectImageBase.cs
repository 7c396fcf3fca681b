/*
 * Base for per-species insect pictures built from separate part images: a body, three low legs,
 * three high legs and two sensors. Initialize loads each part's sprite by a fixed part number and
 * derives defaultScale from imageSize. ResetDisplay and UpdateDefaultPosition return the picture
 * to its rest pose. The public animation methods delegate to protected Inner methods that
 * subclasses override. isReverse, set by SetReverse, only changes the sign of the body rotation
 * through GetBodyRotateZ; horizontal mirroring itself comes from the owner's negative scale, as
 * InsectImage does it.
 */
using UnityEngine;
using UnityEngine.UI;

//昆虫の画像データ(基底クラス)
public class InsectImageBase : MonoBehaviour
{
    //胴体
    [SerializeField]
    protected Image bodyImage;
    //下脚1
    [SerializeField]
    protected Image lowLeg1Image;
    //下脚2
    [SerializeField]
    protected Image lowLeg2Image;
    //下脚3
    [SerializeField]
    protected Image lowLeg3Image;
    //上脚1
    [SerializeField]
    protected Image highLeg1Image;
    //上脚2
    [SerializeField]
    protected Image highLeg2Image;
    //上脚3
    [SerializeField]
    protected Image highLeg3Image;
    //感覚器1
    [SerializeField]
    protected Image sensor1Image;
    //感覚器2
    [SerializeField]
    protected Image sensor2Image;

    //デフォルトスケール(画像サイズ/100)
    protected string partsImageDir;
    protected int imageSize;
    /// <summary>
    /// imageSize divided by 100, set in UpdateScale; every animation amplitude is multiplied by it.
    /// </summary>
    protected float defaultScale;

    //デフォルトの移動量
    protected Vector2 defaultPosition;

    //図鑑スケール調整値
    [SerializeField]
    protected float dictionaryScaleAdjustValue;

    //逆さ判定
    protected bool isReverse;

    /// <summary>
    /// 生成
    /// </summary>
    public static InsectImageBase CreateObject(Transform transform, string fileName)
    {
        // The prefab is found by appending fileName to Prefabs/Insect/, so each species supplies
        // its own prefab name.
        var obj = ObjectUtil.CreateObjectFromPath<InsectImageBase>("Prefabs/Insect/" + fileName, transform);
        return obj;
    }

    //初期化
    public virtual void Initialize(string partsImageDir, int imageSize)
    {
        //デフォルト値を設定
        this.partsImageDir = partsImageDir;
        this.imageSize = imageSize;

        //デフォルトの移動量

        defaultPosition = new Vector2(0, 0);

        //部品の画像を更新
        SetPartsImageSprite(bodyImage, 1);
        // Part numbers are 1 for the body, 11 to 13 for the low legs, 21 to 23 for the high legs,
        // and 31 and 32 for the sensors; the wing subclasses add 41 and 42.
        SetPartsImageSprite(lowLeg1Image, 11);
        SetPartsImageSprite(lowLeg2Image, 12);
        SetPartsImageSprite(lowLeg3Image, 13);
        SetPartsImageSprite(highLeg1Image, 21);
        SetPartsImageSprite(highLeg2Image, 22);
        SetPartsImageSprite(highLeg3Image, 23);
        SetPartsImageSprite(sensor1Image, 31);
        SetPartsImageSprite(sensor2Image, 32);

        //スケールを更新
        UpdateScale();
    }

    //部品の画像を更新
    protected void SetPartsImageSprite(Image image, int no)
    {
        // Parts a prefab leaves unassigned are skipped, so a species may leave any part out.
        if(image == null)
        {
            return;
        }

        image.sprite = InsectUtil.GetInsectPartsSprite(partsImageDir, no);
    }

    //部品の画像の色を更新
    protected void SetPartsImageColor(Image image, Color color)
    {
        if(image == null)
        {
            return;
        }

        image.color = color;
    }

    //胴体のZ回転を返す
    protected float GetBodyRotateZ(float rotateZ)
    {
        // Unreversed pictures use -rotateZ and reversed ones use rotateZ, so 10 becomes -10
        // normally and 10 when reversed, mirroring the tilt along with the flipped image.
        return isReverse ? rotateZ : -rotateZ;
    }

    //スケール更新
    void UpdateScale()
    {
        // Float division: imageSize 150 gives 1.5. An imageSize of 0 gives a zero scale, which
        // collapses the picture.
        defaultScale = imageSize / 100f;
    }

    //表示初期化
    public void ResetDisplay()
    {
        //デフォルトの位置を更新
        UpdateDefaultPosition();

        //位置を更新
        transform.localPosition = defaultPosition;
    }

    //色を変更
    public virtual void UpdateColor(Color color)
    {
        //部品ごとの色を更新
        SetPartsImageColor(bodyImage, color);
        SetPartsImageColor(lowLeg1Image, color);
        SetPartsImageColor(lowLeg2Image, color);
        SetPartsImageColor(lowLeg3Image, color);
        SetPartsImageColor(highLeg1Image, color);
        SetPartsImageColor(highLeg2Image, color);
        SetPartsImageColor(highLeg3Image, color);
        SetPartsImageColor(sensor1Image, color);
        SetPartsImageColor(sensor2Image, color);
    }

    //反転するかを設定
    public virtual void SetReverse(bool isReverse)
    {
        this.isReverse = isReverse;
    }

    //図鑑表示時の足元Y位置調整値を返す
    public virtual float GetDictionaryAdjustOffsetY()
    {
        return dictionaryScaleAdjustValue;
    }

    //移動時間における移動可能な横幅を返す
    public virtual float GetMoveX()
    {
        return 100;
    }

    //移動時間を返す
    public virtual float GetMoveTime()
    {
        return 10;
    }

    //デフォルトの位置を更新
    public virtual void UpdateDefaultPosition()
    {
        //スケールを更新
        transform.localScale = new Vector2(defaultScale, defaultScale);

        //回転を更新
        transform.rotation = Quaternion.Euler(0, 0, 0);

        //胴体初期化
        bodyImage.gameObject.SetActive(true);
        // World rotation is reset to undo any rotation left on the body.
        bodyImage.transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    //立ち状態のアニメーションを更新
    protected virtual void UpdateStandingAnimationInner(float time)
    {
        //スケールY補正値を取得
        float scaleYAdjustValue = AnimationUtil.GetPingPongValue(time, 0.5f, 0.1f);

        //スケールを更新
        var defaultScale = transform.localScale;
        // Only Y is stretched; X keeps the value UpdateDefaultPosition set. For example,
        // defaultScale 1 and a ping-pong value of 0.05 give a Y scale of 1.05.
        defaultScale.y = this.defaultScale * (1f + scaleYAdjustValue);
        transform.localScale = defaultScale;
    }
    
    //歩行中状態のアニメーションを更新
    protected virtual void UpdateWalkingAnimationInner(float time)
    {
        //スケールY補正値を取得
        float scaleYAdjustValue = AnimationUtil.GetPingPongValue(time, 0.5f, 0.1f);

        //スケールを更新
        var defaultScale = transform.localScale;
        defaultScale.y = this.defaultScale * (1f + scaleYAdjustValue);
        transform.localScale = defaultScale;
    }

    //立ち状態のアニメーションを更新
    public void UpdateStandingAnimation(float time)
    {
        //立ち状態のアニメーションを更新
        UpdateStandingAnimationInner(time);
    }

    //歩行中状態のアニメーションを更新
    public void UpdateWalkingAnimation(float time)
    {
        //歩行中状態のアニメーションを更新
        UpdateWalkingAnimationInner(time);
    }
}
