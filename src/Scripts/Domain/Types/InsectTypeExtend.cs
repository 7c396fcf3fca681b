/// <summary>
/// Converts insect categories to their ids and display names. Undeclared values get the same name
/// as OTHER, so GetName never returns an empty string.
/// </summary>
public static class InsectTypeExtend {
    public static int GetTypeId(this InsectType.TYPE type) {
        return (int)type;
    }

    public static string GetName(this InsectType.TYPE type) {
        switch (type) {
        case InsectType.TYPE.BEETLE:
            return "コウチュウ";
        case InsectType.TYPE.BUTTERFLY:
            return "チョウ";
        case InsectType.TYPE.GRASSHOPPER:
            return "バッタ";
        case InsectType.TYPE.BEE:
            return "ハチ";
        case InsectType.TYPE.STINKBUG:
            return "カメムシ";
        case InsectType.TYPE.OTHER:
            return "その他";
        default:
            return "その他";
        }
    }

}
