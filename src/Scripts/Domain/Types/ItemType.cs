// アイテムの種類
public static class ItemType {
    // 購入方法
    public static class ItemTypeNo {
        // ゲーム内コインで購入
        public const int NANO = 0;
    }
}
