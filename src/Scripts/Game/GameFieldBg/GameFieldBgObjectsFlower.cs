/*
 * Flower decoration set with six Inspector-assigned image lists; Initialize only records the
 * background type through the base and leaves every list untouched.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameFieldBgObjectsFlower : GameFieldBgObjects
{
	[SerializeField] protected List<Image> flower1Images1;
	[SerializeField] protected List<Image> flower1Images2;
	[SerializeField] protected List<Image> flower5Images1;
	[SerializeField] protected List<Image> flower5Images2;
	[SerializeField] protected List<Image> flower8Images1;
	[SerializeField] protected List<Image> treeImages1;

	public override void Initialize (FarmBgType.TYPE farmBgType)
	{
		base.Initialize (farmBgType);
	}
}
