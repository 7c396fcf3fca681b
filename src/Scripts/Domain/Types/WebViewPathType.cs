/*
 * Maps web page types to server-relative paths and builds full URLs by prefixing the appHost that
 * NetworkManager returns.
 */
using UnityEngine;

public static class WebViewPathType
{
    public const string BASE_PATH = "web/mushiikusei/";

    /// <summary>
    /// A plain cast with no check; an undeclared id yields a TYPE that GetPath maps to null.
    /// </summary>
    public static TYPE GetType(int typeId)
    {
        return (TYPE)typeId;
    }

    /// <summary>
    /// Ids 1 to 5 are standalone pages, and the help pages start at 11.
    /// </summary>
    public enum TYPE
    {
        NOTICES = 1,

        TERMS = 2,
        TOKUSYO = 3,
        PRIVACY = 4,
        RECOMMEND = 5,

        // ヘルプから
        HELPS = 11,
        HELPS_FEED = 12,
        HELPS_DICTIONARY = 13
    }
}

public static class WebViewPathTypeExtend
{
    public static int GetTypeId(this WebViewPathType.TYPE type)
    {
        return (int)type;
    }

    /// <summary>
    /// Returns null when GetPath has no path. Otherwise it joins the two strings with no separator,
    /// so appHost must end with a slash: an appHost ending in a slash plus TERMS gives that host
    /// followed by web/mushiikusei/options/terms.
    /// </summary>
    public static string GetUrl(this WebViewPathType.TYPE type)
    {
        string path = GetPath(type);

        if (string.IsNullOrEmpty(path))
        {
            return null;
        }

        var host = Singleton<NetworkManager>.I.GetHost(null);
        return host.appHost + path;
    }

    /// <summary>
    /// Every returned path begins with the same text as BASE_PATH, written out in full; unlisted
    /// values give null.
    /// </summary>
    public static string GetPath(this WebViewPathType.TYPE type)
    {
        switch (type)
        {
            case WebViewPathType.TYPE.NOTICES:
                return "web/mushiikusei/notices/index";

            case WebViewPathType.TYPE.TERMS:
                return "web/mushiikusei/options/terms";

            case WebViewPathType.TYPE.TOKUSYO:
                return "web/mushiikusei/options/tokusyo";

            case WebViewPathType.TYPE.PRIVACY:
                return "web/mushiikusei/options/privacy";
            
            case WebViewPathType.TYPE.RECOMMEND:
                return "web/mushiikusei/notices/recommend";

            case WebViewPathType.TYPE.HELPS:
                return "web/mushiikusei/helps/index";

            case WebViewPathType.TYPE.HELPS_FEED:
                return "web/mushiikusei/helps/feed";

            case WebViewPathType.TYPE.HELPS_DICTIONARY:
                return "web/mushiikusei/helps/dictionary";

            default:
                return null;
        }
    }
}
