/*
 * Grass background variant; initialization only records the type through the base.
 */
using UnityEngine;

public class GameFieldBgGrass : GameFieldBg
{
	public override void Initialize (FarmBgType.TYPE farmBgType)
	{
		base.Initialize (farmBgType);
	}
}
