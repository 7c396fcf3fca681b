/*
 * Guide arrow whose image bobs 20 local units above its starting height and back again, taking 0.5
 * seconds each way at constant speed and looping indefinitely.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideArrowImage : MonoBehaviour {
	[SerializeField]
	Image arrowImage;

	public void Initialize() {
	}

	public static GuideArrowImage CreateObject( Transform transform ) {
		return ObjectUtil.CreateObjectFromPath<GuideArrowImage> ( "Prefabs/Common/GuideArrowImage", transform );
	}

	public void StartAnimation () {
		RectTransform rectTransform = arrowImage.GetComponent<RectTransform> ();
		iTween.MoveTo (arrowImage.gameObject, iTween.Hash ("y", rectTransform.transform.localPosition.y + 20, "islocal", true,
			"time", 0.5f, "looptype", "pingpong", "easetype", iTween.EaseType.linear));
	}
}
