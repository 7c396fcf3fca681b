// 虫成長段階タイプ
public static class InsectGrowthType {
    /// <summary>
    /// Ids rise in stage order from 1 to 4: LARVA, LARVA2, PUPA, IMAGO.
    /// </summary>
    public enum TYPE {
        LARVA = 1,
        LARVA2 = 2,
        PUPA = 3,
        IMAGO = 4,
    };

    public static InsectGrowthType.TYPE GetType(int typeId) {
        return (InsectGrowthType.TYPE)typeId;
    }
}
