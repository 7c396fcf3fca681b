public static class FunctionTutorialStoryType
{
	/// <summary>
	/// ストーリーのタイプ
	/// </summary>
	public enum TYPE
	{
		/// <summary> 虫_イベント_敵説明 </summary>
		INSECT_EVENT_ENEMY_EXPLANATION = 1010,
		/// <summary> 虫_イベント_災害説明 </summary>
		INSECT_EVENT_DISASTER_EXPLANATION = 2010,
		/// <summary> 虫_死亡_説明 </summary>
		INSECT_DEAD_EXPLANATION = 3010,
		/// <summary> 虫_レベルアップ_説明 </summary>
		INSECT_LEVEL_UP_EXPLANATION = 4010,
		/// <summary> 虫_進化_説明 </summary>
		INSECT_EVOLVE_EXPLANATION = 5010,
		/// <summary> 図鑑_説明 </summary>
		DICTIONARY_EXPLANATION = 6010,
		/// <summary> 農場_背景_説明 </summary>
		FARM_BG_EXPLANATION = 7010,
		/// <summary> 虫_ふきだし_説明 </summary>
		INSECT_BALLOON_EXPLANATION = 8010,
		/// <summary> 友達_説明 </summary>
		FRIEND_EXPLANATION = 9010,
	}

	/// <summary>
	/// Casts without checking: an id not listed, such as 1011, becomes an unnamed TYPE value
	/// instead of throwing.
	/// </summary>
	public static TYPE GetType(int typeId) {
		return (TYPE)typeId;
	}
}
