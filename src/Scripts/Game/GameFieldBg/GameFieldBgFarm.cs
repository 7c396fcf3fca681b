/*
 * Farm background variant; initialization only records the type through the base.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFieldBgFarm : GameFieldBg
{
	public override void Initialize (FarmBgType.TYPE farmBgType)
	{
		base.Initialize (farmBgType);
	}
}
