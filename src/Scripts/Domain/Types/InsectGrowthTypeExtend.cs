/*
 * Gives each growth stage a display name and a Unity Color. LARVA and LARVA2 share one color,
 * while PUPA and IMAGO each have their own; undeclared values fall back to an empty name and
 * Color.white.
 */
using System;
using UnityEngine;

public static class InsectGrowthTypeExtend {
    public static int GetTypeId(this InsectGrowthType.TYPE type) {
        return (int)type;
    }

    public static string GetName(this InsectGrowthType.TYPE type) {
        switch (type) {
        case InsectGrowthType.TYPE.LARVA:
            return "幼虫";
        case InsectGrowthType.TYPE.LARVA2:
            return "幼虫2";
        case InsectGrowthType.TYPE.PUPA:
            return "さなぎ";
        case InsectGrowthType.TYPE.IMAGO:
            return "成虫";
        default:
            return String.Empty;
        }
    }

    public static Color GetColor(this InsectGrowthType.TYPE type) {
        switch (type) {
        case InsectGrowthType.TYPE.LARVA:
            // The three-argument Color constructor sets alpha to 1, so every stage color is
            // opaque.
            return new Color(0.41960785f, 0.79607844f, 0.11764706f);
        case InsectGrowthType.TYPE.LARVA2:
            return new Color(0.41960785f, 0.79607844f, 0.11764706f);
        case InsectGrowthType.TYPE.PUPA:
            return new Color(0.29411766f, 0.7294118f, 0.9490196f);
        case InsectGrowthType.TYPE.IMAGO:
            return new Color(1f, 0.32941177f, 0.2784314f);
        default:
            return Color.white;
        }
    }
}
