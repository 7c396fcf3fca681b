// アプリ内課金 IAP商品タイプ
public static class IapProductType {
    public enum TYPE {
        /// <summary>
        /// NONE (0) is the fallback for a missing model or an unmatched product id, and it is also
        /// the default of an unset TYPE field.
        /// </summary>
        NONE = 0,
        
        FEED_ITEM_1_SINGLE = 1,
        FEED_ITEM_1_MULTI = 2,
        FEED_ITEM_2_SINGLE = 3,
        FEED_ITEM_2_MULTI = 4,

        /// <summary>
        /// Starts at 11, apart from the feed items numbered 1 to 4, and uses its own pending id in
        /// UserPrefsManager instead of the shared feed-item one.
        /// </summary>
        RELEASE_INSECT = 11,
    };

    public static IapProductType.TYPE GetType(int typeId) {
        return (IapProductType.TYPE)typeId;
    }

    /// <summary>
    /// The reverse of GetProductId. It compares productId with each model field in order and
    /// returns the first match, so if two fields hold the same string the earlier type wins; a null
    /// productId matches the first field that is also null.
    /// </summary>
    public static IapProductType.TYPE GetTypeFromProductId(string productId, IapProductInfoModel iapProductInfoModel) {
        if (iapProductInfoModel == null) {
            return IapProductType.TYPE.NONE;
        }
        if (productId == iapProductInfoModel.feedItem1Single) {
            return IapProductType.TYPE.FEED_ITEM_1_SINGLE;
        } else if (productId == iapProductInfoModel.feedItem1Multi) {
            return IapProductType.TYPE.FEED_ITEM_1_MULTI;
        } else if (productId == iapProductInfoModel.feedItem2Single) {
            return IapProductType.TYPE.FEED_ITEM_2_SINGLE;
        } else if (productId == iapProductInfoModel.feedItem2Multi) {
            return IapProductType.TYPE.FEED_ITEM_2_MULTI;
        } else if (productId == iapProductInfoModel.releaseInsect) {
            return IapProductType.TYPE.RELEASE_INSECT;
        } else {
            return IapProductType.TYPE.NONE;
        }
    }
}

public static class IapProductTypeExtend {
    public static int GetTypeId(this IapProductType.TYPE type) {
        return (int)type;
    }

    /// <summary>
    /// Returns the store product id held in the model for this type, and null for a null model, for
    /// NONE or for any undeclared value.
    /// </summary>
    public static string GetProductId(this IapProductType.TYPE type, IapProductInfoModel iapProductInfoModel) {
        if (iapProductInfoModel == null) {
            return null;
        }
        switch (type) {
        case IapProductType.TYPE.FEED_ITEM_1_SINGLE:
            return iapProductInfoModel.feedItem1Single;
        case IapProductType.TYPE.FEED_ITEM_1_MULTI:
            return iapProductInfoModel.feedItem1Multi;
        case IapProductType.TYPE.FEED_ITEM_2_SINGLE:
            return iapProductInfoModel.feedItem2Single;
        case IapProductType.TYPE.FEED_ITEM_2_MULTI:
            return iapProductInfoModel.feedItem2Multi;
        case IapProductType.TYPE.RELEASE_INSECT:
            return iapProductInfoModel.releaseInsect;
        default:
            return null;
        };
    }

    /// <summary>
    /// All four feed items read one shared saved id, so they return the same string; for example, a
    /// saved id of 5 gives "5" for both FEED_ITEM_1_SINGLE and FEED_ITEM_2_MULTI. Other types
    /// return null.
    /// </summary>
    public static string GetPurchaseOption(this IapProductType.TYPE type) {
        switch (type) {
        case IapProductType.TYPE.FEED_ITEM_1_SINGLE:
        case IapProductType.TYPE.FEED_ITEM_1_MULTI:
        case IapProductType.TYPE.FEED_ITEM_2_SINGLE:
        case IapProductType.TYPE.FEED_ITEM_2_MULTI:
            return UserPrefsManager.GetPurchaseShopFeedItemId().ToString();
        case IapProductType.TYPE.RELEASE_INSECT:
            return UserPrefsManager.GetPurchaseReleaseInsectId().ToString();
        default:
            return null;
        };
    }

    /// <summary>
    /// Overwrites the group's saved pending id with 0, so any GetPurchaseOption read that needs the
    /// pending id must happen before this call. All four feed items clear the same shared value.
    /// </summary>
    public static void FinishPurchase(this IapProductType.TYPE type) {
        switch (type) {
        case IapProductType.TYPE.FEED_ITEM_1_SINGLE:
        case IapProductType.TYPE.FEED_ITEM_1_MULTI:
        case IapProductType.TYPE.FEED_ITEM_2_SINGLE:
        case IapProductType.TYPE.FEED_ITEM_2_MULTI:
            UserPrefsManager.SavePurchaseShopFeedItemId(0);
            break;
        case IapProductType.TYPE.RELEASE_INSECT:
            UserPrefsManager.SavePurchaseReleaseInsectId(0);
            break;
        default:
            break;
        };
    }
}
