// 虫種別タイプ
public static class InsectType {
    public enum TYPE {
		BEETLE = 1,
		BUTTERFLY = 2,
		GRASSHOPPER = 3,
        BEE = 4,
        STINKBUG = 5,
        OTHER = 6,
    };

    /// <summary>
    /// An unchecked cast, so 0 or any number above 6 becomes an undeclared TYPE value.
    /// </summary>
    public static InsectType.TYPE GetType(int typeId) {
        return (InsectType.TYPE)typeId;
    }
}
