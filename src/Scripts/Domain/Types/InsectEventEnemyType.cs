// 虫イベント 天敵タイプ
public static class InsectEventEnemyType {
    /// <summary>
    /// Each prefix constant is the start of the matching prefab names that
    /// InsectEventEnemyTypeExtend.GetPrefabFileName returns.
    /// </summary>
    public const string INSECT_PREFAB_BASE_PATH = "InsectImage";
    public const string BIRD_PREFAB_BASE_PATH = "BirdImage";

    public enum TYPE {
		MANTIS = 1,
        BEE = 2,
        MUKUDORI = 3,
        MOZU = 4,
    };

    public static InsectEventEnemyType.TYPE GetType(int typeId) {
        return (InsectEventEnemyType.TYPE)typeId;
    }
}
