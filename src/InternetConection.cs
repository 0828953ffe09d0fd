/*
 * Keeps a static online flag, set on Awake and refreshed every frame.
 */
using UnityEngine;

public class InternetConection : MonoBehaviour {

	public static bool online = false;

	void Awake(){
		Update();
	}

	void Update(){
		online = Application.internetReachability != NetworkReachability.NotReachable;
	}
}
