/*
 * Keeps loaded AssetModel entries keyed by string in a single dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
/// <summary>
/// アセットモデル
/// </summary>
public class AssetsModel : BaseApiModel
{
    public Dictionary<string, AssetModel> results = new Dictionary<string, AssetModel>();
}
