/*
 * Shared view logic for a bird built from UI images. Initialize stores the parts directory and
 * size, loads the body sprite and derives defaultScale. ResetDisplay then returns the object to
 * that scale and position. Each public Update*Animation method forwards its time to a protected
 * virtual Inner method, so a subclass changes one bird's motion while callers keep one entry point
 * per animation. Subclasses add their extra parts in Initialize, ResetDisplay and UpdateColor
 * after calling the base. The isReverse flag, set by SetReverse, flips the sign of every rotation
 * that passes through GetRotateValue.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 鳥の画像Baseクラス
/// </summary>
public class BirdImageBase : MonoBehaviour
{
    // 入水・離水にかかる時間
    protected const float BATH_ANIMATION_DURATION = 0.5f;

	// 胴体
    [SerializeField]
    protected Image bodyImage;

    // 飛んでる時の回転
    [SerializeField]
    protected float flyingRotation;

    // 図鑑でのY位置調整
    [SerializeField]
    protected float dictionaryScaleAdjustValue;

	// パーツ画像のディレクトリ名
	protected string partsImageDir;

    // 画像サイズ
    protected int imageSize;
        // 初期Scale
    protected float defaultScale;

        // 初期位置
    protected Vector2 defaultPosition;

    // 反転状態か
    protected bool isReverse;

    /// <summary>
    /// 鳥の画像オブジェクトの作成
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static BirdImageBase CreateObject(Transform transform, string fileName)
    {
        // Loads the prefab at Prefabs/Bird/ plus fileName under the given transform. The returned
        // component still needs Initialize before ResetDisplay, because defaultScale stays 0 until
        // Initialize runs.
        return ObjectUtil.CreateObjectFromPath<BirdImageBase>(
            "Prefabs/Bird/" + fileName, transform);
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="partsImageDir"></param>
    /// <param name="imageSize"></param>
    public virtual void Initialize(string partsImageDir, int imageSize)
    {
		// Both values are stored before the sprite lookup and UpdateScale below, because those
		// calls read them.
		this.partsImageDir = partsImageDir;
        this.imageSize   = imageSize;

        // 初期位置を設定
        defaultPosition = new Vector2(0, 0);

		// 画像を初期化
		SetPartsImageSprite(bodyImage, 1);
        UpdateScale();
	}

	/// <summary>
	/// 画像設定
	/// </summary>
	/// <param name="image"></param>
	/// <param name="no"></param>
	protected void SetPartsImageSprite(Image image, int no)
    {
		// An unassigned image slot is skipped instead of throwing, so any part field can be passed
		// here even when the prefab leaves it empty.
		if (image == null)
        {
			return;
		}

		// The sprite is found from the directory stored by Initialize plus the part number, so
		// this only works once partsImageDir has been set.
		image.sprite = BirdUtil.GetBirdPartsSprite(partsImageDir, no);
	}

    /// <summary>
    /// Scale更新
    /// </summary>
    private void UpdateScale()
    {
        // imageSize is read as a percentage: 150 gives a scale of 1.5, and 100 gives 1.0.
        defaultScale = imageSize / 100f;
    }

        /// <summary>
    /// 初期表示更新
    /// </summary>
    public virtual void ResetDisplay()
    {
        // 初期位置・スケールを更新
        UpdateDefaultPosition();
        // Scale and position come from the values Initialize stored; calling this before
        // Initialize would set the scale to 0, since defaultScale is still 0.
        transform.localScale    = new Vector2(defaultScale, defaultScale);
        transform.localPosition = defaultPosition;

        // 初期サイズの表示状態に更新
        transform.rotation = Quaternion.Euler(0, 0, 0);
        // Clears the body tilt that the bath and fly animations leave behind.
        bodyImage.gameObject.SetActive(true);
        bodyImage.transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    /// <summary>
    /// 色を更新
    /// </summary>
    /// <param name="color"></param>
    public virtual void UpdateColor(Color color)
    {
        // Subclasses extend this so their extra parts get the same tint as the body.
        bodyImage.color = color;
    }

    /// <summary>
    /// 反転更新
    /// </summary>
    /// <param name="isReverse"></param>
    public virtual void SetReverse(bool isReverse)
    {
        this.isReverse = isReverse;
    }

    /// <summary>
    /// 図鑑でのY位置調整数値を取得
    /// </summary>
    /// <returns></returns>
    public virtual float GetDictionaryAdjustOffsetY()
    {
        // The offset grows with the bird's size: an adjust value of 20 with imageSize 150 returns
        // 20 × 1.5 = 30.
        return dictionaryScaleAdjustValue * defaultScale;
    }
    
    /// <summary>
    /// 初期位置更新
    /// </summary>
    public virtual void UpdateDefaultPosition()
    {
    }

    /// <summary>
    /// 飛んでいるときの位置更新
    /// </summary>
    public virtual void UpdateFlyingPosition()
    {
    }

    // 立ちアニメ内部処理
    protected virtual void UpdateStandingAnimationInner(float time)
    {
        // Only the Y scale is stretched, by a factor of 1 plus the ping-pong value, while X keeps
        // whatever it had. With defaultScale 1 and a ping-pong value of 0.1, Y becomes 1.1.
        float pingPongValue = AnimationUtil.GetPingPongValue(time, BATH_ANIMATION_DURATION, 0.1f);

        Vector3 scale = this.transform.localScale;
        scale.y = defaultScale * (1 + pingPongValue);
        this.transform.localScale = scale;
    }

    // 歩きアニメ内部処理
    protected virtual void UpdateWalkingAnimationInner(float time)
    {
        // Same stretch as standing, computed from time alone, so frames can be sampled in any
        // order.
        float pingPongValue = AnimationUtil.GetPingPongValue(time, BATH_ANIMATION_DURATION, 0.1f);

        Vector3 scale = this.transform.localScale;
        scale.y = defaultScale * (1 + pingPongValue);
        this.transform.localScale = scale;
    }

    // 入水アニメ内部処理
    protected virtual void UpdateBathAnimationInner(float time)
    {
        // 時間を値に変換
        float pingPongValue = AnimationUtil.GetPingPongValue(time, BATH_ANIMATION_DURATION, 0.15F);

        // アニメ反映
        transform.localScale = new Vector2(defaultScale, defaultScale + pingPongValue);

        // bodyにアニメ反映
        float rotate = GetRotateValue(15f);
        // The tilt is fixed at 15 degrees and becomes -15 when the bird is reversed. Unlike
        // standing, the Y stretch set above is added to defaultScale rather than multiplied by it.
        bodyImage.transform.rotation = Quaternion.Euler(0, 0, rotate);
    }

    // 離水アニメ内部処理
    protected virtual void UpdateDiveAnimationInner(float time, bool isStart)
    {
        // The dive distance is one scaled image height: with defaultScale 1.5 and a rect height of
        // 200, preStartY is 300.
        RectTransform rect = GetComponent<RectTransform>();
        float defaultY      = defaultScale * rect.sizeDelta.y;
        float preStartY     = defaultY;
        float animPositionY = AnimationUtil.GetValueByDuration(time, 0.1f, preStartY);
        float dy = 0;

        // isStart chooses the phase. Starting uses animPositionY itself, and the other phase uses
        // preStartY − animPositionY, so for the same time the two offsets always add up to
        // preStartY.
        if (isStart)
        {
            dy = animPositionY;
        }
        else
        {
            dy = preStartY - animPositionY;
        }

        // Only Y is animated, measured from defaultPosition.y; X keeps the transform's current
        // value.
        Vector2 position = new Vector2(
            transform.localPosition.x, defaultPosition.y + dy);
        transform.localPosition = position;
    }

    // スワップアニメ内部処理
    protected virtual void UpdateSwoopAnimationInner(float time, bool isStart)
    {
        // Swoop uses a fixed distance of 1000 instead of the image height, and 0.2 instead of 0.1
        // as the duration argument.
        float preStartY     = 1000f;
        float animPositionY = AnimationUtil.GetValueByDuration(time, 0.2f, preStartY);
        float dy = 0;

        // Same mirroring as the dive: for one time value, the start and end offsets add up to
        // 1000.
        if (isStart)
        {
            dy = animPositionY;
        }
        else
        {
            dy = preStartY - animPositionY;
        }

        Vector2 position = new Vector2(
            transform.localPosition.x, defaultPosition.y + dy);
        transform.localPosition = position;
    }

    // 飛翔アニメ内部処理
    protected virtual void UpdateFlyAnimationInner(float time)
    {
        // Only the body tilts here, by the serialized flyingRotation, with the sign flipped when
        // the bird is reversed.
        float rotate = GetRotateValue(flyingRotation);
        bodyImage.transform.rotation = Quaternion.Euler(0, 0, rotate);
    }

    /// <summary>
    /// 反転状態を加味して回転値を取得
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    protected float GetRotateValue(float value)
    {
        // With a value of 15 this returns -15 for a reversed bird and 15 otherwise.
        return isReverse ? -value : value;
    }

    /// <summary>
    /// Each public entry point only forwards to its virtual Inner method, so the subclass override
    /// is chosen at run time.
    /// </summary>
    public void UpdateStandingAnimation(float time)
    {
        UpdateStandingAnimationInner(time);
    }

    public void UpdateWalkingAnimation(float time)
    {
        UpdateWalkingAnimationInner(time);
    }

    public void UpdateBathAnimation(float time)
    {
        UpdateBathAnimationInner(time);
    }

    public void UpdateDiveAnimation(float time, bool isStart)
    {
        UpdateDiveAnimationInner(time, isStart);
    }

    public void UpdateSwoopAnimation(float time, bool isStart)
    {
        UpdateSwoopAnimationInner(time, isStart);
    }

    public void UpdateFlyAnimation(float time)
    {
        UpdateFlyAnimationInner(time);
    }
}
