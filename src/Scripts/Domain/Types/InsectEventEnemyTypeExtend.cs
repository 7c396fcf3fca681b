/*
 * Maps each declared enemy to a numeric group and a prefab file name. GetEnemyType puts MANTIS and
 * BEE in group 1 and MUKUDORI and MOZU in group 2, matching prefab names that begin with
 * InsectEventEnemyType's insect and bird path constants respectively; undeclared values get 0 and
 * an empty name.
 */
using System;

public static class InsectEventEnemyTypeExtend {
    public static int GetTypeId(this InsectEventEnemyType.TYPE type) {
        return (int)type;
    }

    public static int GetEnemyType(this InsectEventEnemyType.TYPE type) {
        switch (type) {
        case InsectEventEnemyType.TYPE.MANTIS:
            return 1;
        case InsectEventEnemyType.TYPE.BEE:
            return 1;
        case InsectEventEnemyType.TYPE.MUKUDORI:
            return 2;
        case InsectEventEnemyType.TYPE.MOZU:
            return 2;
        default:
            return 0;
        };
    }

    public static string GetPrefabFileName(this InsectEventEnemyType.TYPE type) {
        switch (type) {
        case InsectEventEnemyType.TYPE.MANTIS:
            return "InsectImageOokamakiri";
        case InsectEventEnemyType.TYPE.BEE:
            return "InsectImageSuzumebachi";
        case InsectEventEnemyType.TYPE.MUKUDORI:
            return "BirdImageMukudori";
        case InsectEventEnemyType.TYPE.MOZU:
            return "BirdImageMozu";
        default:
            return String.Empty;
        };
    }
}
