// 虫の部品の画像番号
public enum PartsType
{
    /// <summary>
    /// The numbers are fixed explicitly, so casting gives 41 or 42.
    /// </summary>
    WING_1 = 41,
    WING_2 = 42,
}
