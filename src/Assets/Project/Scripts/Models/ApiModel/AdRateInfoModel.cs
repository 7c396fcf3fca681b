using System;
/// <summary>
/// 広告レート情報モデル
/// </summary>
[Serializable]
public class AdRateInfoModel
{
    /// <summary>
    /// 虫強化時
    /// </summary>
    public int insectLevelUp;

    /// <summary>
    /// 虫進化時
    /// </summary>
    public int insectEvolve;

    /// <summary>
    /// 虫イベント成功時
    /// </summary>
    public int insectEventSuccess;
}
