/*
 * Scales the UI drag threshold to screen density once, at Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragThresholdSetter : MonoBehaviour  {
	[SerializeField]
	private EventSystem eventSystem;
	private void Start() {
		// Computes 5 * dpi / 100 and truncates it: 326 dpi gives 16.3, stored as 16 pixels, and
		// Screen.dpi reports 0 when unknown, which gives 0.
		int dragThreshold = (int)(5f * Screen.dpi / 100f);
		eventSystem.pixelDragThreshold = dragThreshold;
	}
}
