/*
 * Shows the feed dialog with two tabs: a list of feed the user owns, which can be set, and a shop
 * list, whose items are bought with points or a real purchase. Initialize picks the visible tab
 * and builds both lists from the given models. Half a second later it runs tutorial steps that use
 * the stored tutorial status to disable buttons and show guide arrows. Each list row sends its
 * clicks to the dialog's public actions, so the caller handles setting and buying, then calls
 * UpdateListItems or UpdateUserFeedItems to rebuild both lists.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using TMPro;

public class FeedDialog : Dialog {
    /// <summary>
    /// Selects which list group is visible; SetTabType activates only the group for the chosen
    /// value.
    /// </summary>
    public enum TAB_TYPE {
        SET = 1,
        SHOP = 2,
    }

    [SerializeField] private Button setTabButton;
    [SerializeField] private Button shopTabButton;
    [SerializeField] private GameObject setListGroup;
    [SerializeField] private GameObject shopListGroup;
    [SerializeField] private GameObject setListContentObj;
    [SerializeField] private GameObject shopListContentObj;
    [SerializeField] private Button closeButton;
    [SerializeField] private GameObject setTabGuideArrowImageGroupObj;
    [SerializeField] private GameObject shopTabGuideArrowImageGroupObj;

    private GuideArrowImage setTabGuideArrowImage;
    private GuideArrowImage shopTabGuideArrowImage;
    
    /// <summary>
    /// The models last passed in. The Create methods read these fields, so they must be set before
    /// a rebuild.
    /// </summary>
    private List<UserFeedItemModel> userFeedItemModels;
    private List<ShopFeedItemModel> shopFeedItemModels;
    private TAB_TYPE tabType;
    
    /// <summary>
    /// Rows that are on screen now. The tutorial steps walk these lists to enable, disable or mark
    /// rows, so they only reach rows built before the step runs.
    /// </summary>
    private List<FeedSetListItem> feedSetListItems = new List<FeedSetListItem>();
    private List<FeedShopListItem> feedShopListItems = new List<FeedShopListItem>();
    
    /// <summary>
    /// Raised with the feed item of the row whose set button was pressed.
    /// </summary>
    public Action<FeedItemModel> onSetFeed;
    /// <summary>
    /// Both shop actions are raised with the whole shop model of the pressed row, one for point
    /// buying and one for real purchases.
    /// </summary>
    public Action<ShopFeedItemModel> onShopBuyPoint;
    public Action<ShopFeedItemModel> onShopBuyPurchase;

    public static FeedDialog CreateObject(Transform transform){
        return ObjectUtil.CreateObjectFromPath<FeedDialog>("Prefabs/Game/Feed/FeedDialog", transform);
    }

    /// <summary>
    /// The tab is set first so the right group is active. ShowTutorial is delayed 0.5 s through
    /// CommonUIUtil.InvokeAction, so it runs after both lists are built and can work on their rows.
    /// </summary>
    public void Initialize(List<UserFeedItemModel> userFeedItemModels, List<ShopFeedItemModel> shopFeedItemModels, TAB_TYPE defaultTabType){
        SetTabType(defaultTabType);
        UpdateListItems(userFeedItemModels, shopFeedItemModels);

        CommonUIUtil.InvokeAction(this, ShowTutorial, 0.5f);
    }

    /// <summary>
    /// Replaces both model lists and rebuilds every row. The rebuilt rows are new objects, so guide
    /// arrows and SetEnabled changes made on the old rows are gone.
    /// </summary>
    public void UpdateListItems(List<UserFeedItemModel> userFeedItemModels, List<ShopFeedItemModel> shopFeedItemModels){
        this.userFeedItemModels = userFeedItemModels;
        this.shopFeedItemModels = shopFeedItemModels;

        ClearListItems();

        CreateFeedSetListItems();
        CreateFeedShopListItems();
    }

    /// <summary>
    /// Takes only new owned-feed models and keeps the earlier shop models, but still rebuilds both
    /// lists, so the shop rows read the owned count and coins again too.
    /// </summary>
    public void UpdateUserFeedItems(List<UserFeedItemModel> userFeedItemModels){
        this.userFeedItemModels = userFeedItemModels;

        ClearListItems();

        CreateFeedSetListItems();
        CreateFeedShopListItems();
    }

    /// <summary>
    /// Runs only while the tutorial is incomplete. Before the first shop purchase it opens the
    /// story balloon; when the balloon closes it points at the shop tab, disables every set row and
    /// leaves only the shop row with item id 201 usable. After the first purchase it hands over to
    /// UpdateSetListForTutorial. Any other status does nothing.
    /// </summary>
    private void ShowTutorial(){
        // チュートリアル中
        if(!TutorialLogic.IsCompleteTutorial()){
            int tutorialStatus = UserPrefsManager.GetTutorialStatus();
            switch((TutorialLogic.TUTORIAL_STATUS)tutorialStatus){
                // 最初のショップ購入前
                case TutorialLogic.TUTORIAL_STATUS.FIRST_INSECT_BREEDED:
                    CommonUIUtil.OpenStoryBaloonDialog(TutorialStoryType.TYPE.FIRST_SHOP.GetTutorialStoryScenes(), transform, () => {
                        ShowShopTabGuideArrow();

                        // リストボタンの非活性    
                        foreach(var feedSetListItem in feedSetListItems){
                            feedSetListItem.SetEnabled(false);
                        }

                        // ショップボタンの選択fixed_food押下ができる
                        foreach(var feedShopListItem in feedShopListItems){
                            bool enabled = 201 == feedShopListItem.shopFeedItemModel.feedItem.id;
                            feedShopListItem.SetEnabled(enabled);
                        }
                    });
                break;
                // 最初のショップ購入後
                case TutorialLogic.TUTORIAL_STATUS.FIRST_SHOP_FINISHED:

                    UpdateSetListForTutorial();

                break;
            }
        }
    }

    /// <summary>
    /// Leaves only the owned row with item id 201 usable and marks it with an arrow. Rows with a
    /// count of 0 are never built, so if the user has none of that item, every set row is disabled.
    /// The close button is switched off here, and no code in this class switches it back on.
    /// </summary>
    public void UpdateSetListForTutorial(){
        foreach(var feedSetListItem in feedSetListItems){
            bool enabled = 201 == feedSetListItem.userFeedItemModel.feedItem.id;
            feedSetListItem.SetEnabled(enabled);

            if(enabled){
                feedSetListItem.ShowGuideArrow();
            }
        }

        closeButton.interactable = false;
    }

    /// <summary>
    /// The arrow is created once under its group object at 0.8 scale and then reused; later calls
    /// only reactivate the group.
    /// </summary>
    public void ShowSetTabGuideArrow(){
        if(this.setTabGuideArrowImage == null){
            this.setTabGuideArrowImage = CommonUIUtil.CreateGuideArrowImage(this.setTabGuideArrowImageGroupObj.transform);
            this.setTabGuideArrowImage.transform.localScale = new Vector2(0.8f, 0.8f);
        }

        this.setTabGuideArrowImageGroupObj.SetActive(true);
    }

    /// <summary>
    /// Does nothing until a Show call has created the arrow.
    /// </summary>
    public void HideSetTabGuideArrow(){
        if(this.setTabGuideArrowImage != null){
            setTabGuideArrowImageGroupObj.SetActive(false);
        }
    }

    public void ShowShopTabGuideArrow(){
        if(this.shopTabGuideArrowImage == null){
            this.shopTabGuideArrowImage = CommonUIUtil.CreateGuideArrowImage(this.shopTabGuideArrowImageGroupObj.transform);
            this.shopTabGuideArrowImage.transform.localScale = new Vector2(0.8f, 0.8f);
        }

        this.shopTabGuideArrowImageGroupObj.SetActive(true);
    }

    public void HideShopTabGuideArrow(){
        if(this.shopTabGuideArrowImage != null){
            shopTabGuideArrowImageGroupObj.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys the row objects of both lists through ObjectUtil.DestroyObjectList before new rows
    /// are added.
    /// </summary>
    private void ClearListItems(){
        ObjectUtil.DestroyObjectList(feedSetListItems);
        ObjectUtil.DestroyObjectList(feedShopListItems);
    }

    /// <summary>
    /// Hides both groups and enables both buttons, then shows the chosen group and disables that
    /// tab's own button so the active tab can't be pressed again. A value other than SET or SHOP
    /// leaves both groups hidden.
    /// </summary>
    private void SetTabType(TAB_TYPE tabType){
        this.tabType = tabType;

        setListGroup.SetActive(false);
        shopListGroup.SetActive(false);

        setTabButton.interactable = true;
        shopTabButton.interactable = true;

        switch(tabType){
            case TAB_TYPE.SET:
                setListGroup.SetActive(true);
                setTabButton.interactable = false;
            break;
            case TAB_TYPE.SHOP:
                shopListGroup.SetActive(true);
                shopTabButton.interactable = false;
            break;
        }
    }

    /// <summary>
    /// Moves the content back to y = -600 before filling it. Only models with num above zero get a
    /// row, so a count of 0 shows nothing.
    /// </summary>
    private void CreateFeedSetListItems(){
        var rectTransform = setListContentObj.GetComponent<RectTransform>();
        rectTransform.localPosition = new Vector3(0.0f, -600.0f, 0.0f);

        foreach(UserFeedItemModel userFeedItemModel in userFeedItemModels){
            if(0 < userFeedItemModel.num){
                FeedSetListItem feedSetListItem = CreateFeedSetListItem(userFeedItemModel);
                feedSetListItems.Add(feedSetListItem);
            }
        }
    }

    /// <summary>
    /// The row reports its UserFeedItemModel, and the dialog passes only its feedItem on to
    /// onSetFeed; if no listener is set, nothing happens.
    /// </summary>
    private FeedSetListItem CreateFeedSetListItem(UserFeedItemModel userFeedItemModel){
        var feedSetListItem = FeedSetListItem.CreateObject(setListContentObj.transform);

        feedSetListItem.Initialize(userFeedItemModel);
        feedSetListItem.onSet = (model) => { 
            this.onSetFeed?.Invoke(model.feedItem);
        };

        return feedSetListItem;
    }

    /// <summary>
    /// Uses the same position reset as the set list, but every shop model gets a row, with no count
    /// filter.
    /// </summary>
    private void CreateFeedShopListItems(){
        var rectTransform = shopListContentObj.GetComponent<RectTransform>();
        rectTransform.localPosition = new Vector3(0.0f, -600.0f, 0.0f);

        foreach(ShopFeedItemModel shopFeedItemModel in shopFeedItemModels){
            FeedShopListItem feedShopListItem = CreateFeedShopListItem(shopFeedItemModel);
            feedShopListItems.Add(feedShopListItem);
        }
    }

    private FeedShopListItem CreateFeedShopListItem(ShopFeedItemModel shopFeedItemModel){
        var feedShopListItem = FeedShopListItem.CreateObject(shopListContentObj.transform);

        feedShopListItem.Initialize(shopFeedItemModel);
        feedShopListItem.onBuyPoint = (model) => {
            this.onShopBuyPoint?.Invoke(model);
        };
        feedShopListItem.onBuyPurchase = (model) => {
            this.onShopBuyPurchase?.Invoke(model);
        };

        return feedShopListItem;
    }

    /// <summary>
    /// Opens the feed help page in a web view dialog placed under this dialog.
    /// </summary>
    public void OnClickHelpButton(){
        CommonUIUtil.OpenWebviewDialog(WebViewPathType.TYPE.HELPS_FEED.GetUrl(), transform, null);
    }

    /// <summary>
    /// Pressing the tab removes its guide arrow if one was shown.
    /// </summary>
    public void OnClickSetTabButton(){
        SetTabType(TAB_TYPE.SET);

        HideSetTabGuideArrow();
    }

    /// <summary>
    /// After switching, the step before the first shop purchase opens a second story balloon. When
    /// that balloon closes, it shows an arrow on the first shop row with item id 201 and stops
    /// searching.
    /// </summary>
    public void OnClickShopTabButton(){
        SetTabType(TAB_TYPE.SHOP);

        HideShopTabGuideArrow();

        int tutorialStatus = UserPrefsManager.GetTutorialStatus();

        switch((TutorialLogic.TUTORIAL_STATUS)tutorialStatus){
            // 鈴虫孵化後
            case TutorialLogic.TUTORIAL_STATUS.FIRST_INSECT_BREEDED:

                CommonUIUtil.OpenStoryBaloonDialog(TutorialStoryType.TYPE.FIRST_SHOP_DETAIL.GetTutorialStoryScenes(), transform, () => {

                    foreach(var feedShopListItem in feedShopListItems){
                        if(201 == feedShopListItem.shopFeedItemModel.feedItem.id){
                            feedShopListItem.ShowGuideArrow();
                            break;
                        }
                    }
                });
            break;
        }
    }

    public void OnClickCloseButton(){
        CloseDialog();
    }

    /// <summary>
    /// Asks each shop row to look up its store product again and refresh its real-purchase price
    /// and button.
    /// </summary>
    public void UpdateProductInfo(){
        foreach(var feedShopListItem in feedShopListItems){
            feedShopListItem.UpdateProductInfo();
        }
    }
}
