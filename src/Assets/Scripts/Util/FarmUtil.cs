/*
 * Static farm helpers: random cloud decisions, counts, sprites, scales and positions, fixed
 * balloon sprites, and null-safe checks for whether farm models hold real data. The random values
 * come from UnityEngine.Random's shared state.
 */
using UnityEngine;

public class FarmUtil
{
	// 雲が生成される確率(%)
	const int CLOUD_CREATE_RATE = 50;
	// 初期表示の雲の数
	const int INITIAL_CLOUD_NUM_MIN = 2;
	const int INITIAL_CLOUD_NUM_MAX = 4;
	// 雲の画像の種類
	const int CLOUD_IMAGE_NUM = 3;
	// 雲の画像の幅
	const float CLOUD_IMAGE_WIDTH = 200f;

	public static CloudImage CreateCloudImage(bool isInitialPlace, float fieldHeight, Transform parent)
	{
		CloudImage cloudImage = CloudImage.CreateObject (parent);
		cloudImage.Initialize (isInitialPlace, fieldHeight);
		return cloudImage;
	}

	public static bool IsCreateCloud()
	{
		// Range(0, 100) gives 0 to 99, so below 50 holds for 50 of 100 values, a 50% chance.
		return Random.Range (0, 100) < CLOUD_CREATE_RATE;
	}

	public static int GetInitialCloudNum()
	{
		// The integer maximum is exclusive, hence the +1 so the result is 2, 3 or 4.
		return Random.Range (INITIAL_CLOUD_NUM_MIN, INITIAL_CLOUD_NUM_MAX + 1);
	}

	public static Sprite GetCloudSprite()
	{
		// Picks cloud_1 to cloud_3 the same way.
		return ResourceUtil.GetSprite ("Textures/Farm/cloud_" + Random.Range (1, CLOUD_IMAGE_NUM + 1));
	}

	public static float GetCloudScale()
	{
		return Random.Range (0.6f, 1.2f);
	}

	// 画面内のランダムな位置(初期表示、CloudImageで消えない範囲)
	public static Vector2 GetRandomCloudPos(float fieldHeight)
	{
		float screenWidth = Singleton<GlobalGameData>.I.screenSize.x;
		// For an 800-wide screen x runs from -400 to 200, keeping clouds out of the right quarter;
		// y lies in the lower half of the field height.
		return new Vector2 (Random.Range (-screenWidth / 2f, screenWidth / 4f), Random.Range (0f, fieldHeight / 2f));
	}

	// 画面の左外の位置(ここから右に流れる)
	public static Vector2 GetCloudPos(float fieldHeight)
	{
		float screenWidth = Singleton<GlobalGameData>.I.screenSize.x;
		// For an 800-wide screen x is -500, half the 200 cloud width left of -400.
		return new Vector2 (-(screenWidth + CLOUD_IMAGE_WIDTH) / 2f, Random.Range (0f, fieldHeight / 2f));
	}

	public static Sprite GetBalloonPresentSprite()
	{
		return ResourceUtil.GetSprite ("Textures/Farm/balloon_present");
	}

	public static Sprite GetBalloonStorySprite()
	{
		return ResourceUtil.GetSprite ("Textures/Farm/balloon_story");
	}

	public static Sprite GetBalloonLevelUpSprite()
	{
		return ResourceUtil.GetSprite ("Textures/Farm/balloon_levelup");
	}

	public static bool IsExistUserFarmInsect(UserFarmInsectModel userFarmInsectModel)
	{
		// An id of 0 means no insect; each null test short-circuits before the next member is
		// read.
		return userFarmInsectModel != null && userFarmInsectModel.insectGrowth != null && userFarmInsectModel.insectGrowth.id != 0;
	}

	public static bool IsExistFriendUserFarmInsect(FriendUserFarmInsectModel friendUserFarmInsectModel)
	{
		return friendUserFarmInsectModel != null && friendUserFarmInsectModel.id != 0;
	}

	public static bool IsExistInsectEvent(InsectEventModel insectEventModel)
	{
		return insectEventModel != null && insectEventModel.id != 0;
	}

	public static bool IsSetFeed(UserFarmStatusModel userFarmStatusModel)
	{
		return userFarmStatusModel != null && userFarmStatusModel.feedItem != null && userFarmStatusModel.feedItem.id != 0;
	}
}
