/*
 * Picks a random point, centred on the origin, so an object of the given size stays inside the
 * field: field width 100 with object width 20 gives x from -40 to 40.
 */
using System;
using UnityEngine;

public class RectUtil
{
	public static Vector3 GetRandomPositon(float fieldWidth, float fieldHeight, float objWidth, float objHeight)
	{
		return new Vector3 (UnityEngine.Random.Range (-(fieldWidth - objWidth) / 2f, (fieldWidth - objWidth) / 2f),
			UnityEngine.Random.Range (-(fieldHeight - objHeight) / 2f, (fieldHeight - objHeight) / 2f),
			0f);
	}
}
