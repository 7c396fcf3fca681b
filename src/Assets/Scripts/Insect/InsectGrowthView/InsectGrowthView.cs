/*
 * Shows one growth stage as a clickable tile. The tile is instantiated from a prefab under the
 * given parent. Initialize sets the stage and takes the background color and name from
 * InsectGrowthTypeExtend. After that, SetEnabled, SetSelected and SetGot change the interactivity,
 * the selection highlight and the background color independently. A click on the background button
 * reports the stored stage through onClickBg.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InsectGrowthView : MonoBehaviour
{
    //表示成長段階
    public InsectGrowthType.TYPE insectGrowthType;

    //選択BGの画像
    [SerializeField]
    protected Image selectedBgImage;

    //BGボタン
    [SerializeField]
    protected Button bgButton;

    //名前テキスト
    [SerializeField]
    private TextMeshProUGUI nameText;

    protected bool isSelected;
    protected bool isEnabled;
    protected bool isGot;
    protected float scale;

    //BG押下時のAction
    public System.Action<InsectGrowthType.TYPE> onClickBg;

    public static InsectGrowthView CreateObject(Transform transform)
    {
        var obj = ObjectUtil.CreateObjectFromPath<InsectGrowthView>(
            "Prefabs/Insect/InsectGrowthView", transform);
        return obj;
    }

    //初期
    public void Initialize(InsectGrowthType.TYPE insectGrowthType, float scale = 1f)
    {
        // Starts disabled and unselected. The scale is applied after the three-argument overload,
        // so a scale of 0.5 halves the tile on both axes.
        Initialize(insectGrowthType, false, false);
        transform.localScale = new Vector2(scale, scale);
    }

    //初期化
    public void Initialize(InsectGrowthType.TYPE insectGrowthType, bool isEnabled, bool isSelected)
    {
        this.insectGrowthType = insectGrowthType;

        //背景色更新
        bgButton.image.color = InsectGrowthTypeExtend.GetColor(this.insectGrowthType);
        //名前を更新
        nameText.text = InsectGrowthTypeExtend.GetName(this.insectGrowthType);

        //有効状態を更新
        SetEnabled(isEnabled);

        //選択状態を更新
        SetSelected(isSelected);
    }

    //有効状態を設定
    public void SetEnabled(bool isEnabled)
    {
        this.isEnabled = isEnabled;
        bgButton.interactable = this.isEnabled;
    }

    //選択状態を更新
    public void SetSelected(bool isSelected)
    {
        this.isSelected = isSelected;
        selectedBgImage.gameObject.SetActive(isSelected);
    }

    //採集状態を更新
    public void SetGot(bool isGot)
    {
        this.isGot = isGot;

        // A collected stage gets its stage color back, and anything else is drawn mid-gray (0.5,
        // 0.5, 0.5). This overrides the color Initialize set, so SetGot has to come after
        // Initialize.
        if (this.isGot == true)
        {
            //背景色を更新
            bgButton.image.color = InsectGrowthTypeExtend.GetColor(insectGrowthType);
        }
        else
        {
            //背景色を更新
            bgButton.image.color = new Color(0.5f, 0.5f, 0.5f);
        }
    }

    //BGボタンを押す
    public void OnClickBgButton()
    {
        // Nothing happens when no listener is attached; the stage passed is the one last given to
        // Initialize.
        if (onClickBg != null)
        {
            onClickBg(insectGrowthType);
        }
    }
}
