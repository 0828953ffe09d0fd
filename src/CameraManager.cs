/*
 * Keeps the camera's follow behaviour off until GameStarted fires. It then moves the camera one
 * level up the hierarchy, turns following on and narrows the field of view to 30.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	
	FollowObjectPosition followObjectPosition;
	
	void Awake () {
		followObjectPosition = GetComponent<FollowObjectPosition>();
	}
	
	void Start()
	{
		followObjectPosition.enabled = false;	
	}
	
	void OnEnable ()
	{
		GlobalStuff.GameStarted += GameStarted;
	}
	
	void OnDisable()
	{
		GlobalStuff.GameStarted -= GameStarted;
	}
	
	void GameStarted()
	{
		transform.parent = transform.parent.parent;
		followObjectPosition.enabled = true;
		camera.fieldOfView = 30;
	}
}
