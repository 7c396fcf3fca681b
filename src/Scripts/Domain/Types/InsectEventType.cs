// 虫イベント イベントタイプ
public static class InsectEventType {
    public enum TYPE {
		ENEMY = 1,
		DISASTER = 2,
		STARVATION = 3,
		LIFESPAN = 4,
		TOUCHLIIMIT = 99,
    };

    /// <summary>
    /// An unchecked cast; the extension switches send unlisted ids to their default branches.
    /// </summary>
    public static InsectEventType.TYPE GetType(int typeId) {
        return (InsectEventType.TYPE)typeId;
    }
}
