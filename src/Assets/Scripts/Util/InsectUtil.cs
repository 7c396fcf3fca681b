/*
 * Static insect helpers: creating and placing insect images, sprite lookups by resource path, and
 * the farm display scale that grows with level.
 */
using UnityEngine;
using System.Collections.Generic;

public class InsectUtil
{
	// 虫の画像サイズ
	const int DEFAULT_IMAGE_SIZE = 100;
	// ファームでの最小・最大の表示倍率
	const float FARM_INSECT_MIN_SCALE = 0.6f;
	const float FARM_INSECT_MAX_SCALE = 1.0f;
	// イベント発生までのタッチ数
	const int TOUCH_LIMIT = 10;
	// 災害アニメーションのコマ数
	const int DISASTER_FRAME_NUM = 4;

	public static InsectImage CreateInsectImage(string prefabFileName, string partsImageDir, int imageSize, float width, Vector2 position, Transform transform)
	{
		InsectImage insectImage = InsectImage.CreateObject (transform);
		// Width is turned into a scale relative to 100, so 150 gives 1.5.
		float scale = width / 100f;
		insectImage.Initialize (prefabFileName, partsImageDir, imageSize, scale, position);
		return insectImage;
	}

	public static InsectImage CreateInsectImageFromInsectGrowthModel(InsectGrowthModel insectGrowthModel, float width, Vector2 position, Transform transform)
	{
		// A size of 0 means unset and falls back to 100.
		int imageSize = insectGrowthModel.size != 0 ? insectGrowthModel.size : DEFAULT_IMAGE_SIZE;
		return CreateInsectImage (insectGrowthModel.className, "Insect/" + insectGrowthModel.id + "/", imageSize, width, position, transform);
	}

	// ダイアログ用：グループに画像を作成し、拡大率と図鑑の足元位置を合わせる
	public static InsectImage CreateAndAdjustInsectImage(InsectGrowthModel insectGrowthModel, GameObject groupObj, float width, float scale, float offsetY)
	{
		// The image sits at zero inside the group, then the group is scaled and moved; the
		// dictionary offset is multiplied by scale to stay aligned, e.g. offsetY -50, offset 10,
		// scale 2 gives y -30.
		InsectImage insectImage = CreateInsectImageFromInsectGrowthModel (insectGrowthModel, width, Vector2.zero, groupObj.transform);
		groupObj.transform.localScale = new Vector2 (scale, scale);
		groupObj.transform.localPosition = new Vector2 (0f, offsetY + insectImage.GetDictionaryAdjustOffsetY () * scale);
		return insectImage;
	}

	public static Sprite GetInsectPartsSprite(string dir, int no)
	{
		// No separator is added, so dir must end with '/' as in "Insect/12/".
		return ResourceUtil.GetSprite ("Textures/" + dir + no);
	}

	public static Sprite GetInsectTypeSprite(int insectType)
	{
		return ResourceUtil.GetSprite ("Textures/InsectType/" + insectType);
	}

	public static List<Sprite> GetInsectEventDisasterSprites(InsectEventModel insectEventModel)
	{
		List<Sprite> sprites = new List<Sprite> ();
		for (int i = 1; i <= DISASTER_FRAME_NUM; i++) {
			// Loads frames 1 to 4 from the event's imageParams folder.
			sprites.Add (ResourceUtil.GetSprite ("Textures/Disaster/" + insectEventModel.imageParams + "/" + i));
		}
		return sprites;
	}

	public static float GetUserFarmInsectScale(UserFarmInsectModel userFarmInsectModel)
	{
		return GetScale (userFarmInsectModel.level, userFarmInsectModel.insectGrowth.maxLevel);
	}

	public static float GetFriendUserFarmInsectScale(FriendUserFarmInsectModel friendUserFarmInsectModel)
	{
		return GetScale (friendUserFarmInsectModel.level, friendUserFarmInsectModel.insectGrowth.maxLevel);
	}

	// レベルが上がるほど大きく表示する
	static float GetScale(int level, int maxLevel)
	{
		// This guard avoids dividing by zero when maxLevel is 1.
		if (maxLevel <= 1) {
			return FARM_INSECT_MAX_SCALE;
		}
		// Level 3 of 5 gives rate 2/4 = 0.5 and scale 0.6 + 0.4 × 0.5 = 0.8; the clamp keeps
		// levels outside 1..maxLevel at 0.6 or 1.0.
		float rate = Mathf.Clamp01 ((level - 1) / (float)(maxLevel - 1));
		return FARM_INSECT_MIN_SCALE + (FARM_INSECT_MAX_SCALE - FARM_INSECT_MIN_SCALE) * rate;
	}

	public static bool CanLevel(UserFarmInsectModel userFarmInsectModel)
	{
		// True only while level is below maxLevel.
		return userFarmInsectModel.level < userFarmInsectModel.insectGrowth.maxLevel;
	}

	public static int GetTouchLimit()
	{
		return TOUCH_LIMIT;
	}
}
