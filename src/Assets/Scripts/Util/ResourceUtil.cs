/*
 * Caches Resources.Load results per path in three static dictionaries, one per asset type, for the
 * life of the process. A path that loads nothing caches null, and later calls return that null
 * without loading again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourceUtil
{
	static readonly Dictionary<string, Texture> textureCacheDic = new Dictionary<string, Texture>();

	static readonly Dictionary<string, Sprite> imageCacheDic = new Dictionary<string, Sprite>();

	static readonly Dictionary<string, GameObject> prefabCacheDic = new Dictionary<string, GameObject>();

	public static Texture GetTexture(string path)
	{
		if (!textureCacheDic.ContainsKey (path)) {
			textureCacheDic [path] = Resources.Load<Texture> (path);
		}
		return textureCacheDic [path];
	}

	public static Sprite GetSprite(string path)
	{
		if (!imageCacheDic.ContainsKey (path)) {
			imageCacheDic [path] = Resources.Load<Sprite> (path);
		}
		return imageCacheDic [path];
	}

	public static GameObject GetPrefab(string path)
	{
		if (!prefabCacheDic.ContainsKey (path)) {
			prefabCacheDic [path] = Resources.Load<GameObject> (path);
		}
		return prefabCacheDic [path];
	}
}
