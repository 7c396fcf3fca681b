/*
 * Builds bird images under a parent and loads bird sprites through ResourceUtil's path cache.
 */
using UnityEngine;

public class BirdUtil
{
	public static BirdImage CreateBirdImage(string prefabFileName, string partsImageDir, int imageSize, float width, Vector2 position, Transform transform)
	{
		BirdImage birdImage = BirdImage.CreateObject (transform);
		// The width is divided by 100 to get the scale, so 150 gives 1.5.
		float scale = width / 100f;
		birdImage.Initialize (prefabFileName, partsImageDir, imageSize, scale, position);
		return birdImage;
	}

	public static Sprite GetBirdIconSprite(string imageName)
	{
		return ResourceUtil.GetSprite ("Textures/Bird/" + imageName);
	}

	public static Sprite GetBirdPartsSprite(string dir, int no)
	{
		// The number is appended with no separator, so dir "A/" and no 3 give "Textures/A/3".
		return ResourceUtil.GetSprite ("Textures/" + dir + no);
	}
}
