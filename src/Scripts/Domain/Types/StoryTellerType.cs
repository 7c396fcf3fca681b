// ストーリーナレータータイプ
public static class StoryTellerType {
    public enum TYPE {
        /// <summary>
        /// NONE is 0, which is also the default value of any uninitialized TYPE field.
        /// </summary>
        NONE = 0,
        WANKICHI = 1,
        RESIDENT1 = 2,
        RESIDENT2 = 3,
        RESIDENT3 = 4,

        UNKNOWN_WANKICHI = 99,
    };

    public static StoryTellerType.TYPE GetType(int typeId) {
        return (StoryTellerType.TYPE)typeId;
    }
}
