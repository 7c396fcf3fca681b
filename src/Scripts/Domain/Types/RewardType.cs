// 報酬タイプ
public static class RewardType {
    public enum TYPE {
		ITEM = 1,
        FEED_ITEM = 2,
		COIN = 3,
        HEART = 4,
	}

    /// <summary>
    /// An unchecked cast, so ids outside 1 to 4 become undeclared values.
    /// </summary>
    public static RewardType.TYPE GetType(int typeId) {
        return (RewardType.TYPE)typeId;
    }
}
