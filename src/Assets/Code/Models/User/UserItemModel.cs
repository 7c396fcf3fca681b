using UnityEngine;
using System.Numerics;

/// <summary>
/// Serializable lets Unity's serializer save and load both public fields.
/// </summary>
[System.Serializable]
public class UserItemModel
{
    public ItemModel item;
    /// <summary>
    /// Plain int; nothing here limits its range or sign.
    /// </summary>
    public int num;
}
