/*
 * Random point in a rect with x inset by half the width, so x 0, width 100 and object width 20
 * give x between 10 and 90; y spans the full height, z is 0.
 */
using UnityEngine;

public static class RectExtend
{
	/// <summary>
	/// 幅widthのオブジェクトがはみ出さない範囲のランダムな位置
	/// </summary>
	public static Vector3 GetRandomPosWithWidth(this Rect rect, float width)
	{
		return new Vector3 (Random.Range (rect.x + width / 2f, rect.x + rect.width - width / 2f),
			Random.Range (rect.y, rect.y + rect.height),
			0f);
	}
}
