// ゲームオブジェクトタイプ
public static class GameObjectType {
    /// <summary>
    /// Ids come in groups of ten: flowers 1 to 9, leaves 11 to 14, dry leaves 21 to 24, then 31 to
    /// 32 and 41. Integer division by 10 separates the groups; for example, 23 / 10 = 2 for
    /// DRY_LEAF3.
    /// </summary>
    public enum TYPE {
		FLOWER1 = 1,
        FLOWER2 = 2,
        FLOWER3 = 3,
		FLOWER4 = 4,
        FLOWER5 = 5,
        FLOWER6 = 6,
        FLOWER7 = 7,
        FLOWER8 = 8,
		FLOWER9 = 9,

        LEAF1 = 11,
        LEAF2 = 12,
		LEAF3 = 13,
		LEAF4 = 14,
		
		DRY_LEAF1 = 21,
        DRY_LEAF2 = 22,
        DRY_LEAF3 = 23,
        DRY_LEAF4 = 24,

		KUCHIKI = 31,
        TREE = 32,

		STONE = 41,
    };

    /// <summary>
    /// An unchecked cast, so an id in a gap such as 10 becomes an undeclared value.
    /// </summary>
    public static GameObjectType.TYPE GetType(int typeId) {
        return (GameObjectType.TYPE)typeId;
    }
}

public static class GameObjectTypeExtend {
    public static int GetTypeId(this GameObjectType.TYPE type) {
        return (int)type;
    }
}
