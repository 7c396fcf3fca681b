using UnityEngine;

/// <summary>
/// シングルトンのゲームオブジェクトです。
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;
	/// <summary>
	/// An empty cache falls back to FindObjectOfType, a scene search. If none is found, it logs an
	/// error and returns null.
	/// </summary>
	public static T I {
		get {
			if( instance == null )
			{
				instance = (T)GameObject.FindObjectOfType (typeof(T));
				if( instance == null ) {
					Debug.LogError (typeof(T) + " is nothing");
				}
			}
			return instance;
		}
	}

	void OnDestroy()
	{
		// Only the registered instance clears the cache, so destroying a duplicate leaves the live
		// one.
		if( instance == this ) // 自分がインスタンス
		{
			// インスタンスのクリア
			instance = null;
		}
	}

	protected virtual void Awake()
	{
		CheckInstance();
	}

	protected bool CheckInstance()
	{
		// 中身を持っているかを確認
		if( this == I )
	    {
			return true;
		} 
		// Destroys only this component, not its GameObject, so other components on that object
		// remain.
		GameObject.Destroy( this ); // 破棄
		return false;
	}

	/// <summary>
	/// IsValid this instance.
	/// </summary>
	/// <returns><c>true</c>, if valid was ised, <c>false</c> otherwise.</returns>
	public static bool IsValid() {
		return instance != null;
	}
}
