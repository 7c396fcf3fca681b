/*
 * Instantiates prefabs, loaded by path through ResourceUtil's cache, under a parent and returns
 * the requested component. It also destroys the GameObjects of MonoBehaviours held in lists.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ObjectUtil : MonoBehaviour
{
	/// <summary>
	/// オブジェクトの作成
	/// </summary>
	/// <returns>The object.</returns>
	/// <param name="path">Path.</param>
	/// <param name="parentTransform">Parent transform.</param>
	public static T CreateObjectFromPath<T>(string path, Transform parentTransform)
	{
		GameObject prefab = ResourceUtil.GetPrefab (path);
		return ObjectUtil.CreateObjectFromPrefab<T> (prefab, parentTransform);
	}

	/// <summary>
	/// オブジェクトの作成
	/// </summary>
	/// <param name="prefab">Prefab.</param>
	/// <param name="parentTransform">Parent transform.</param>
	public static T CreateObjectFromPrefab<T>(GameObject prefab, Transform parentTransform)
	{
		// Passing the prefab position as a Vector2 drops its z.
		GameObject obj = CreateObject (prefab, parentTransform, prefab.transform.position);
		return obj.GetComponent<T>();
	}

	/// <summary>
	/// オブジェクトの作成
	/// </summary>
	/// <param name="prefab">Prefab.</param>
	/// <param name="parentTransform">Parent transform.</param>
	public static GameObject CreateObject(GameObject prefab, Transform parentTransform, Vector2 position)
	{
		GameObject obj = (GameObject)GameObject.Instantiate (prefab, position, prefab.transform.rotation);
		// The clone has no parent at Instantiate, so its local position equals the given position,
		// and SetParent with false keeps that as the position relative to the new parent.
		obj.transform.SetParent (parentTransform, false);
		return obj;
	}

	/// <summary>
	/// オブジェクト一括削除
	/// </summary>
	public static void DestroyObjectList<T>(List<T> objArray) where T : MonoBehaviour
	{
		foreach (T obj in objArray) {
			Destroy (obj.gameObject);
		}
		// Destroy only takes effect at the end of the frame, but the list is emptied at once.
		objArray.Clear ();
	}

	/// <summary>
	/// 指定オブジェクトから削除
	/// </summary>
	public static void DestroyObjectFromList<T>(List<T> objArray, Func<T, bool> judgeFunc) where T : MonoBehaviour
	{
		foreach (T obj in objArray) {
			if (judgeFunc (obj)) {
				// Only the first match is removed, and returning right away stops the foreach from
				// going on over the changed list.
				objArray.Remove (obj);
				Destroy (obj.gameObject);
				return;
			}
		}
	}
}
