/*
 * Base for background decoration objects: CreateObject appends the type name to a prefab path, and
 * Initialize stores the background type.
 */
using UnityEngine;

public class GameFieldBgObjects : MonoBehaviour
{
	protected FarmBgType.TYPE farmBgType;

	public static GameFieldBgObjects CreateObject (Transform transform, string typeName)
	{
		return ObjectUtil.CreateObjectFromPath<GameFieldBgObjects> (
			"Prefabs/Game/GameFieldBg/GameFieldBgObjects" + typeName,
			transform
		);
	}

	public virtual void Initialize (FarmBgType.TYPE farmBgType)
	{
		this.farmBgType = farmBgType;
	}
}
