/*
 * Renders one row of the owned feed list: the feed item's icon, name, description, effect time,
 * growth rate and owned count. A press of the set button is sent on with the row's model through
 * onSet. The dialog that builds the row can disable the button and show a guide arrow during
 * tutorial steps.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;

public class FeedSetListItem : MonoBehaviour {
    [SerializeField] private Image itemBgImage;
    [SerializeField] private Image itemIconImage;
    [SerializeField] private TextMeshProUGUI itemNameText;
    [SerializeField] private TextMeshProUGUI descriptionText;
    [SerializeField] private TextMeshProUGUI effectTimeText;
    [SerializeField] private TextMeshProUGUI growthSpeedText;
    [SerializeField] private TextMeshProUGUI havingNumText;
    
    [SerializeField] private Button setButton;

    [SerializeField] private GameObject guideArrowImageGroupObj;
    
    private GuideArrowImage guideArrowImage;
    
    /// <summary>
    /// Public so the owning dialog can read the row's item id.
    /// </summary>
    public UserFeedItemModel userFeedItemModel;
    
    public Action<UserFeedItemModel> onSet;
    
    public static FeedSetListItem CreateObject(Transform transform){
        return ObjectUtil.CreateObjectFromPath<FeedSetListItem>("Prefabs/Game/Feed/FeedSetListItem", transform);
    }

    public void Initialize(UserFeedItemModel userFeedItemModel){
        this.userFeedItemModel = userFeedItemModel;

        // アイテム
        itemIconImage.sprite = ItemUtil.GetFeedItemSprite(this.userFeedItemModel.feedItem);
        itemNameText.text = this.userFeedItemModel.feedItem.name;
        descriptionText.text = this.userFeedItemModel.feedItem.description;

        // 効果時間
        effectTimeText.text = ItemUtil.GetFeedItemEffectTime(this.userFeedItemModel.feedItem);

        // 成長速度
        growthSpeedText.text = ItemUtil.GetFeedItemGrowthRate(this.userFeedItemModel.feedItem);

        // 所持アイテム数
        string itemNumString = this.userFeedItemModel.feedItem.isComsumption ? this.userFeedItemModel.num.ToString() : "∞";
        // Items that are not consumed show ∞ instead of the count; a num of 3 shows 3 only when
        // isComsumption is true.
        havingNumText.text = "所持数：" + itemNumString;
    }

    /// <summary>
    /// Affects only the set button.
    /// </summary>
    public void SetEnabled(bool enabled){
        setButton.interactable = enabled;
    }

    /// <summary>
    /// The arrow is created once at 0.6 scale; later calls only reactivate its group.
    /// </summary>
    public void ShowGuideArrow(){
        if(this.guideArrowImage == null){
            this.guideArrowImage = CommonUIUtil.CreateGuideArrowImage(this.guideArrowImageGroupObj.transform);
            this.guideArrowImage.transform.localScale = new Vector2(0.6f, 0.6f);
        }

        this.guideArrowImageGroupObj.SetActive(true);
    }

    /// <summary>
    /// Has no effect before ShowGuideArrow has created the arrow.
    /// </summary>
    public void HideGuideArrow(){
        if(this.guideArrowImage != null){
            guideArrowImageGroupObj.SetActive(false);
        }
    }

    public void OnClickSetButton(){
        onSet?.Invoke(userFeedItemModel);
    }
}
