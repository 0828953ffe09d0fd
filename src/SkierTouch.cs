using UnityEngine;

public class SkierTouch : MonoBehaviour {

	public bool holding;

	void Update(){
		// True while the touch is held.
		holding = Input.GetMouseButton(0);
	}
}
