/*
 * Groups the enums for scenes, dictionary rewards and function tutorials; the tutorial values are
 * fixed explicitly from 1 to 9.
 */
namespace GameDef
{
	// シーン名(Unityのシーン名と一致させる)
	public enum SCENE_NAME
	{
		Game,
	}

	// 図鑑報酬の種類
	public enum DICTIONARY_REWARD_TYPE
	{
		REGISTER,
		STAR,
	}

	// 機能チュートリアルID(サーバーの機能IDと一致させる)
	public enum FUNCTION_TUTORIAL_ID
	{
		INSECT_EVENT_ENEMY = 1,
		INSECT_EVENT_DISASTER = 2,
		INSECT_DEAD = 3,
		INSECT_LEVEL_UP = 4,
		INSECT_EVOLVE = 5,
		DICTIONARY = 6,
		FARM_BG = 7,
		INSECT_BALLOON = 8,
		FRIEND = 9,
	}
}
