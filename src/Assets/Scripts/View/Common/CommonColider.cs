/*
 * Turns the assigned blocking object on or off through the singleton instance.
 */
using UnityEngine;

// 通信中などに全画面の操作を禁止するコライダー
public class CommonColider : Singleton<CommonColider> {
	[SerializeField]
	GameObject coliderObj;

	public void SetEnabled( bool isEnabled ) {
		coliderObj.SetActive (isEnabled);
	}
}
