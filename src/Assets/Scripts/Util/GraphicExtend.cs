/*
 * Changes only a Graphic's alpha; color is a struct property, so it is copied, edited and assigned
 * back.
 */
using UnityEngine;
using UnityEngine.UI;

public static class GraphicExtend
{
	public static void SetAlpha(this Graphic graphic, float alpha)
	{
		Color color = graphic.color;
		color.a = alpha;
		graphic.color = color;
	}
}
