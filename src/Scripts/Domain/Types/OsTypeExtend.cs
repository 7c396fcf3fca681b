/*
 * Answers per-platform questions for an OS type: which store URL to take from AppSettingsModel,
 * and whether the purchase, restore and movie features apply. UNKNOWN and undeclared values get
 * the ANDROID store URL but false from every capability check.
 */
using UnityEngine;

public static class OsTypeExtend {
    public static int GetTypeId(this OsType.TYPE type) {
        return (int)type;
    }

    // ストアURL
    public static string GetStoreUrl(this OsType.TYPE type, AppSettingsModel appSettingsModel) {
        // Requires a non-null appSettingsModel, since every branch reads a field from it.
        switch (type) {
        case OsType.TYPE.IOS:
            return appSettingsModel.iosStoreUrl;
        case OsType.TYPE.ANDROID:
            return appSettingsModel.androidStoreUrl;
        case OsType.TYPE.UNKNOWN:
            return appSettingsModel.androidStoreUrl;
        default:
            return appSettingsModel.androidStoreUrl;
        };
    }

    // 課金可能かどうか
    public static bool IsPurchaseable(this OsType.TYPE type) {
        switch (type) {
        case OsType.TYPE.IOS:
            return true;
        case OsType.TYPE.ANDROID:
            return true;
        case OsType.TYPE.UNKNOWN:
            return false;
        default:
            return false;
        };
    }

    // リストア可能かどうか
    public static bool CanRestore(this OsType.TYPE type) {
        // Only IOS can restore. ANDROID shares IOS's true answers for purchases and movies but not
        // this one.
        switch (type) {
        case OsType.TYPE.IOS:
            return true;
        case OsType.TYPE.ANDROID:
            return false;
        case OsType.TYPE.UNKNOWN:
            return false;
        default:
            return false;
        };
    }

    // 動画が使えるかどうか
    public static bool IsMovieUseable(this OsType.TYPE type) {
        switch (type) {
        case OsType.TYPE.IOS:
            return true;
        case OsType.TYPE.ANDROID:
            return true;
        case OsType.TYPE.UNKNOWN:
            return false;
        default:
            return false;
        };
    }
}
