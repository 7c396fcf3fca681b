/*
 * Renders one row of the feed shop list. Initialize fills in the item display and shows the owned
 * count taken from GameDataManager's owned-feed models. It then picks one of two buy buttons.
 * Items whose purchaseType is NANO are bought with points, checked against the user's coin; any
 * other item is a real purchase, whose price and button state come from the store product found by
 * UpdateProductInfo. Either button hands the model to the matching action for the caller to
 * process.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System;
using TMPro;

public class FeedShopListItem : MonoBehaviour {
    [SerializeField] private Image itemBgImage;
    [SerializeField] private Image itemIconImage;
    [SerializeField] private TextMeshProUGUI itemNameText;
    [SerializeField] private TextMeshProUGUI descriptionText;
    [SerializeField] private TextMeshProUGUI effectTimeText;
    [SerializeField] private TextMeshProUGUI growthSpeedText;
    [SerializeField] private TextMeshProUGUI havingNumText;
    [SerializeField] private TextMeshProUGUI pointPriceText;
    [SerializeField] private Button buyPointButton;
    [SerializeField] private TextMeshProUGUI purchasePriceText;
    [SerializeField] private TextMeshProUGUI setDescriptionText;
    [SerializeField] private Button buyPurchaseButton;

    [SerializeField] private GameObject guideArrowImageGroupObj;
    
    private GuideArrowImage guideArrowImage;
    
    /// <summary>
    /// Public so the dialog can read the item id during tutorial steps.
    /// </summary>
    public ShopFeedItemModel shopFeedItemModel;
    
    public Action<ShopFeedItemModel> onBuyPoint;
    public Action<ShopFeedItemModel> onBuyPurchase;
    
    public static FeedShopListItem CreateObject(Transform transform){
        return ObjectUtil.CreateObjectFromPath<FeedShopListItem>("Prefabs/Game/Feed/FeedShopListItem", transform);
    }

    public void Initialize(ShopFeedItemModel shopFeedItemModel){
        this.shopFeedItemModel = shopFeedItemModel;

        // アイテム
        itemIconImage.sprite = ItemUtil.GetFeedItemSprite(this.shopFeedItemModel.feedItem);
        // The name is joined with the pack count and an x through ItemUtil.GetItemNumString.
        itemNameText.text = ItemUtil.GetItemNumString(shopFeedItemModel.feedItem.name, shopFeedItemModel.num, "x");
        descriptionText.text = this.shopFeedItemModel.feedItem.description;

        // 効果時間
        effectTimeText.text = ItemUtil.GetFeedItemEffectTime(this.shopFeedItemModel.feedItem);

        // 成長速度
        growthSpeedText.text = ItemUtil.GetFeedItemGrowthRate(this.shopFeedItemModel.feedItem);

        // 所持アイテム数
        string itemNumString;
        // The owned count comes from the global owned-feed models, not from this shop model, so it
        // is only as current as the last Initialize.
        if(this.shopFeedItemModel.feedItem.isComsumption){
            itemNumString = ItemUtil.GetUserFeedItemNum(this.shopFeedItemModel.feedItem.id, Singleton<GameDataManager>.I.userFeedItemModels).ToString();
        }else{
            itemNumString = "∞";
        }

        havingNumText.text = "所持数：" + itemNumString;
        
        // setの説明
        bool isSetShopItem = (15 == this.shopFeedItemModel.num);
        // The set description appears only when the pack count is exactly 15.
        setDescriptionText.gameObject.SetActive(isSetShopItem);

        // ポイント/実購入の表示制御
        bool isPurchase = !(ItemType.ItemTypeNo.NANO == shopFeedItemModel.purchaseType);
        buyPurchaseButton.gameObject.SetActive(isPurchase);
        buyPointButton.gameObject.SetActive(!isPurchase);
        if(isPurchase){
            itemBgImage.color = new Color(0.75f, 0.95f, 0.6f, 1.0f);

            UpdateProductInfo();
        }else{
            itemBgImage.color = Color.white;

            // ポイント価格
            pointPriceText.text = this.shopFeedItemModel.price.ToString();
            // Point buying is enabled when the price is at most the user's coin: with 100 coins, a
            // price of 100 is allowed and 101 is not. The price color follows the same check.
            bool isEnoughPoint = this.shopFeedItemModel.price <= Singleton<GlobalGameData>.I.user.coin;
            buyPointButton.interactable = isEnoughPoint;
            pointPriceText.color = ItemUtil.GetHaveItemColor(isEnoughPoint);
        }
    }

    /// <summary>
    /// Overrides both buttons, including the coin check made in Initialize; a later
    /// UpdateProductInfo can change the purchase button again.
    /// </summary>
    public void SetEnabled(bool enabled){
        buyPointButton.interactable = enabled;
        buyPurchaseButton.interactable = enabled;
    }

    /// <summary>
    /// The arrow is created once at 0.6 scale and reused on later calls.
    /// </summary>
    public void ShowGuideArrow(){
        if(this.guideArrowImage == null){
            this.guideArrowImage = CommonUIUtil.CreateGuideArrowImage(this.guideArrowImageGroupObj.transform);
            this.guideArrowImage.transform.localScale = new Vector2(0.6f, 0.6f);
        }

        this.guideArrowImageGroupObj.SetActive(true);
    }

    public void HideGuideArrow(){
        if(this.guideArrowImage != null){
            guideArrowImageGroupObj.SetActive(false);
        }
    }

    /// <summary>
    /// Point items are skipped. The store product is looked up by a product type derived from the
    /// price. Real purchase stays disabled until the tutorial is complete. If no product is found,
    /// the button is disabled and the price shows the unknown-value text.
    /// </summary>
    public void UpdateProductInfo(){
        if(shopFeedItemModel.purchaseType == ItemType.ItemTypeNo.NANO){
            return;
        }

        // Product取得
        IapProductType.TYPE type = IapProductType.GetType(shopFeedItemModel.price);
        Product product = IapLogic.GetProductFromId(type);

        if(product != null){
            // 実購入ボタンの有効/無効
            if(TutorialLogic.IsCompleteTutorial()){
                buyPurchaseButton.interactable = true;
            }else{
                buyPurchaseButton.interactable = false;
            }

            // 実購入価格
            purchasePriceText.text = product.metadata.localizedPriceString;
        }else{
            buyPurchaseButton.interactable = false;

            // 実購入価格
            purchasePriceText.text = StringDef.GetString(StringDef.TextId.TEXT_VALUE_UNKNOWN);
        }
    }

    public void OnClickBuyPointButton(){
        onBuyPoint?.Invoke(shopFeedItemModel);
    }

    public void OnClickBuyPurchaseButton(){
        onBuyPurchase?.Invoke(shopFeedItemModel);
    }
}
