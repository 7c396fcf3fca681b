/*
 * Defines the farm background kinds, plus extension methods that turn a kind into its asset name
 * and into the three background objects built from that name. Each Create method looks up the name
 * and returns null when there is none; otherwise it creates the object under the given transform
 * and initializes it with the kind.
 */
using UnityEngine;

public static class FarmBgType
{
	public enum TYPE
	{
		FARM = 1,
		GRASS = 2,
		FOREST = 3,
		FLOWER = 4,
	}

	/// <summary>
	/// Casts without checking, so an id such as 5 yields a TYPE with no named member, which GetName
	/// maps to null.
	/// </summary>
	public static TYPE GetType(int typeId) {
		return (TYPE)typeId;
	}
}



public static class FarmBgTypeExtend
{
	public static int GetTypeId(this FarmBgType.TYPE type) {
		return (int)type;
	}

	public static string GetName(this FarmBgType.TYPE type) {
		switch (type) {
		case FarmBgType.TYPE.FARM:
			return "Farm";
		case FarmBgType.TYPE.GRASS:
			return "Grass";
		case FarmBgType.TYPE.FOREST:
			return "Forest";
		case FarmBgType.TYPE.FLOWER:
			return "Flower";
		default:
			break;
		}
		return null;
	}

	public static GameFieldBg CreateGameFieldBg(this FarmBgType.TYPE type, Transform transform) {
		var assetName = GetName (type);
		if (string.IsNullOrEmpty (assetName)) {
			return null;
		}
		var gameFieldBg = GameFieldBg.CreateObject (transform, assetName);
		gameFieldBg.Initialize (type);
		return gameFieldBg;
	}

	public static GameFieldBgObjects CreateGameFieldBgObjects(this FarmBgType.TYPE type, Transform transform) {
		var assetName = GetName (type);
		if (string.IsNullOrEmpty (assetName)) {
			return null;
		}
		var gameFieldBgObjects = GameFieldBgObjects.CreateObject (transform, assetName);
		gameFieldBgObjects.Initialize (type);
		return gameFieldBgObjects;
	}

	public static GameFieldBgOutlineImage CreateGameFieldBgOutlineImage(this FarmBgType.TYPE type, Transform transform) {
		var assetName = GetName (type);
		if (string.IsNullOrEmpty (assetName)) {
			return null;
		}
        var gameFieldBgOutlineImage = GameFieldBgOutlineImage.CreateObject( transform, assetName );
		gameFieldBgOutlineImage.Initialize (type);
        return gameFieldBgOutlineImage;
	}
}
