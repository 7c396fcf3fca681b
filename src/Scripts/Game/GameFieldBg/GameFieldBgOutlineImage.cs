/*
 * Background outline piece whose collider image is active only while not released; CreateObject
 * loads a prefab by appended type name and Initialize stores the type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameFieldBgOutlineImage : MonoBehaviour
{
	[SerializeField] private Image coliderImage;

	protected FarmBgType.TYPE farmBgType;
	protected bool isRelease;

	public static GameFieldBgOutlineImage CreateObject (Transform transform, string typeName)
	{
		return ObjectUtil.CreateObjectFromPath<GameFieldBgOutlineImage> (
			"Prefabs/Game/GameFieldBg/GameFieldBgOutlineImage" + typeName,
			transform
		);
	}

	public void Initialize (FarmBgType.TYPE farmBgType)
	{
		this.farmBgType = farmBgType;
	}

	public void SetIsRelease (bool isRelease)
	{
		this.isRelease = isRelease;
		// SetIsRelease(true) hides the collider image; false shows it.
		coliderImage.gameObject.SetActive (!this.isRelease);
	}
}
