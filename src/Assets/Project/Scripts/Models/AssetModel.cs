/*
 * Wraps a loaded asset together with the AssetBundle it came from, and builds Food asset paths.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// アセットモデル
/// </summary>

[Serializable]
public class AssetModel : BaseApiModel
{
    /// <summary>
    /// データ
    /// </summary>
    public UnityEngine.Object asset;
    public AssetBundle assetBundle;

    /// <summary>
    /// Does nothing when no bundle is held; true also unloads objects already loaded from the
    /// bundle.
    /// </summary>
    public void UnloadAssetBundle(bool unloadAllLoadedObjects)
    {
        if (assetBundle != null)
        {
            assetBundle.Unload(unloadAllLoadedObjects);
        }
    }

    public static class FoodData
    {
        /// <summary>
        /// FoodのデータのAssetデータへのパスを取得
        /// </summary>
        /// <param name="foodId"></param>
        /// <returns></returns>
        public static string GetAssetPath(int foodId)
        {
            // Pads the id to eight digits: 42 gives Food/00000042.asset.
            return string.Format("Food/{0:D8}.asset", foodId);
        }

        /// <summary>
        /// FoodデータすべてがまとめられているAssetへのパスを取得
        /// </summary>
        /// <returns></returns>
        public static string GetUnionAssetPath()
        {
            // Has no placeholders, so this always returns Food.
            return string.Format("Food");
        }
    }
}
