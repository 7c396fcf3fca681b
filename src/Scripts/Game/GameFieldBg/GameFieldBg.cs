/*
 * Base background component: CreateObject loads a prefab whose path ends in the given type name,
 * and Initialize records the farm background type for subclasses.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFieldBg : MonoBehaviour
{
	[SerializeField] private Image groundBgImage;
	[SerializeField] private Image forwardBgImage;
	[SerializeField] private Image horizonBgImage;

	protected FarmBgType.TYPE farmBgType;

	public static GameFieldBg CreateObject (Transform transform, string typeName)
	{
		return ObjectUtil.CreateObjectFromPath<GameFieldBg> (
			"Prefabs/Game/GameFieldBg/GameFieldBg" + typeName,
			transform
		);
	}

	public virtual void Initialize (FarmBgType.TYPE farmBgType)
	{
		this.farmBgType = farmBgType;
	}
}
