/*
 * Raises OnClick when the touch count goes from zero to above zero; fingers added later don't fire
 * it.
 */
using UnityEngine;

public class TouchEventManager : MonoBehaviour {

	public delegate void Click();
	public static event Click OnClick;

	private int lastTouchCount;

	// Once for each new touch.
	void Update(){
		if (Input.touchCount > 0 && lastTouchCount == 0 && OnClick != null)
			OnClick ();
		lastTouchCount = Input.touchCount;
	}
}
