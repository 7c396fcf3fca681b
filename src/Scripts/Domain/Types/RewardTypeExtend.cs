/*
 * Picks a sprite and a tint for a reward. GetRewardSprite passes the model's item or feedItem to
 * ItemUtil for those two types and uses fixed point and heart sprites for COIN and HEART;
 * GetRewardColor returns Color.white for every type.
 */
using UnityEngine;

public static class RewardTypeExtend {
    public static int GetTypeId(this RewardType.TYPE type) {
        return (int)type;
    }

    /// <summary>
    /// Undeclared types return null, and rewardModel is read only for ITEM and FEED_ITEM.
    /// </summary>
    public static Sprite GetRewardSprite(this RewardType.TYPE type, RewardModel rewardModel) {
        switch (type) {
        case RewardType.TYPE.ITEM:
            return ItemUtil.GetItemSprite(rewardModel.item);
        case RewardType.TYPE.FEED_ITEM:
            return ItemUtil.GetFeedItemSprite(rewardModel.feedItem);
        case RewardType.TYPE.COIN:
            return ItemUtil.GetPointSprite();
        case RewardType.TYPE.HEART:
            return ItemUtil.GetHeartSprite();
        default:
            return null;
        };
    }

    public static Color GetRewardColor(this RewardType.TYPE type, RewardModel rewardModel) {
        switch (type) {
        case RewardType.TYPE.ITEM:
            return Color.white;
        case RewardType.TYPE.FEED_ITEM:
            return Color.white;
        case RewardType.TYPE.COIN:
            return Color.white;
        case RewardType.TYPE.HEART:
            return Color.white;
        default:
            return Color.white;
        };
    }
}
