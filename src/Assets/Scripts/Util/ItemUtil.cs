/*
 * Static item helpers: sprite paths by item or feed id, item image views scaled from a width,
 * display strings for counts, effect time and growth rate, and lookups of owned quantities in user
 * lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemUtil
{
	public static Sprite GetItemSprite(ItemModel itemModel)
	{
		return ResourceUtil.GetSprite ("Textures/Item/" + itemModel.id);
	}

	public static Sprite GetFeedItemSprite(FeedItemModel feedItemModel)
	{
		return GetFeedItemSpriteForItemId (feedItemModel.id);
	}

	public static Sprite GetFeedItemSpriteForItemId(int feedItemId)
	{
		return ResourceUtil.GetSprite ("Textures/Feed/" + feedItemId);
	}

	public static Sprite GetPointSprite()
	{
		return ResourceUtil.GetSprite ("Textures/Common/ic_coin");
	}

	public static Sprite GetHeartSprite()
	{
		return ResourceUtil.GetSprite ("Textures/Common/ic_heart");
	}

	public static ItemImageView CreateItemImageView(ItemModel itemModel, float width, Transform transform)
	{
		ItemImageView itemImageView = ItemImageView.CreateObject (transform);
		// Width over 100 is the scale, as in InsectUtil.
		itemImageView.Initialize (itemModel, width / 100f);
		return itemImageView;
	}

	public static ItemImageView CreateFeedItemImageView(FeedItemModel feedItemModel, float width, Transform transform)
	{
		ItemImageView itemImageView = ItemImageView.CreateObject (transform);
		itemImageView.InitializeForFeedItem (feedItemModel, width / 100f);
		return itemImageView;
	}

	public static string GetItemNumString(string name, int num, string separator = "x")
	{
		// With the default separator, "Seed" and 3 give "Seedx3".
		return name + separator + num;
	}

	// 効果時間(分)
	public static string GetFeedItemEffectTime(FeedItemModel feedItemModel)
	{
		// effectTime is in minutes: 90 gives "1時間30分", 120 gives "2時間", 45 gives "45分", and 0
		// gives "0分".
		int hours = feedItemModel.effectTime / 60;
		int minutes = feedItemModel.effectTime % 60;
		if (hours == 0) {
			return minutes + "分";
		}
		return minutes == 0 ? hours + "時間" : hours + "時間" + minutes + "分";
	}

	// 成長速度(%)
	public static string GetFeedItemGrowthRate(FeedItemModel feedItemModel)
	{
		return feedItemModel.sizeIncreaseSpeed + "%";
	}

	public static Color GetHaveItemColor(bool isEnough)
	{
		// Enough shows black, too few a light red.
		return isEnough ? Color.black : new Color (1f, 0.25f, 0.25f);
	}

	public static int GetUserFeedItemNum(int feedItemId, List<UserFeedItemModel> userFeedItemModels)
	{
		// Find takes the first matching entry or null, so a missing item counts as 0 and only the
		// first duplicate's num is used.
		UserFeedItemModel model = userFeedItemModels.Find (m => m.feedItem.id == feedItemId);
		return model != null ? model.num : 0;
	}

	public static UserItemModel GetUserItemModel(int itemId, List<UserItemModel> userItemModels)
	{
		return userItemModels.Find (m => m.item.id == itemId);
	}

	public static int GetUserItemNum(int itemId, List<UserItemModel> userItemModels)
	{
		UserItemModel model = GetUserItemModel (itemId, userItemModels);
		return model != null ? model.num : 0;
	}

	public static bool IsExistReward(RewardModel rewardModel)
	{
		// A type of 0 means no reward.
		return rewardModel != null && rewardModel.type != 0;
	}
}
