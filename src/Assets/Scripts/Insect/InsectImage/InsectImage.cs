/*
 * Wraps one insect picture. Initialize stores the scale and position, instantiates the
 * species-specific InsectImageBase prefab under insectImageObj, initializes it and resets its
 * pose. Horizontal flipping is done here with a negative X scale, and the inner image is told
 * separately so it can mirror its own rotations. The animation calls first return the inner image
 * to its default pose and then apply one frame, so each frame starts from the same rest state.
 */
using UnityEngine;
using UnityEngine.UI;

//昆虫の画像
public class InsectImage : MonoBehaviour
{
    //昆虫の画像オブジェクト
    [SerializeField]
    protected GameObject insectImageObj;

    //昆虫の画像
    protected InsectImageBase insectImage;
    //昆虫の成長データ
    protected InsectGrowthModel insectGrowthModel;
    //拡大率
    protected float scale;

    //逆さか
    protected bool isReverse;

    //色
    protected Color color;

    public static InsectImage CreateObject(Transform transform)
    {
        var obj = ObjectUtil.CreateObjectFromPath<InsectImage>(
            "Prefabs/Insect/InsectImage", transform);
        return obj;
    }

    //初期化
    public virtual void Initialize(string prefabFileName, string partsImageDir, int imageSize, float scale, Vector2 position)
    {
        // Stored first because ResetDisplay, called at the end, reads it to build the local scale.
        this.scale = scale;
        transform.localPosition = position;

        //画像を昆虫の種類から生成
        insectImage = InsectImageBase.CreateObject(insectImageObj.transform, prefabFileName);
        //昆虫画像の初期化
        insectImage.Initialize(partsImageDir, imageSize);

        //表示を初期化
        ResetDisplay();
    }

    //表示を初期化
    public void ResetDisplay()
    {
        //拡大率を更新
        float x = this.isReverse ? -scale : scale;
        // With scale 2 and isReverse true, the local scale becomes (-2, 2): mirrored horizontally
        // and doubled in size.
        transform.localScale = new Vector2(x, scale);

        //昆虫の画像の表示を初期化
        insectImage.ResetDisplay();
    }

    //色を変更
    public void UpdateColor(Color color)
    {
        //画像の色を更新
        insectImage.UpdateColor(color);
    }

    //反転するかを設定
    public void SetReverse(bool isReverse)
    {
        this.isReverse = isReverse;

        //拡大率を更新
        float x = this.isReverse ? -scale : scale;
        // Same scale rule as ResetDisplay, so flipping never changes the size, only the sign of X.
        transform.localScale = new Vector2(x, scale);

        //画像の反転を設定
        insectImage.SetReverse(isReverse);
    }

    //反転するかを返す
    public bool GetReverse()
    {
        return isReverse;
    }

    //図鑑表示時の足元Y位置調整値を返す
    public float GetDictionaryAdjustOffsetY()
    {
        // The inner offset is in the inner image's units, so it is multiplied by this wrapper's
        // scale; for example, 10 at scale 1.5 gives 15.
        return insectImage.GetDictionaryAdjustOffsetY() * scale;
    }

    //移動時間における移動可能な横幅を返す
    public float GetMoveX()
    {
        // Forwards the species value without applying this wrapper's scale, unlike the Y offset
        // above.
        return insectImage.GetMoveX();
    }

    //移動時間を返す
    public float GetMoveTime()
    {
        return insectImage.GetMoveTime();
    }

    //立ち状態アニメーションを更新
    public void UpdateStandingAnimation(float time)
    {
        //初期状態に更新
        insectImage.UpdateDefaultPosition();
        //アニメーションを更新
        insectImage.UpdateStandingAnimation(time);
    }

    //歩行中アニメーションを更新
    public void UpdateWalkingAnimation(float time)
    {
        //初期状態に更新
        insectImage.UpdateDefaultPosition();
        //アニメーションを更新
        insectImage.UpdateWalkingAnimation(time);
    }
}
