/*
 * Casts ids to the OS enum; the parameterless GetType returns ANDROID whatever the running
 * platform is.
 */
using UnityEngine;

// OSの種類
public static class OsType {
    public enum TYPE {
        IOS = 1,
        ANDROID = 2,
        UNKNOWN = 99,
    };

    // クラス内enum型=TYPEを返却
    public static OsType.TYPE GetType(int typeId) {
        return (OsType.TYPE)typeId;
    }

    public static OsType.TYPE GetType() {
        return OsType.TYPE.ANDROID;
    }
}
