/*
 * Remembers its local position and rotation at Awake. When FinishLoadScene.SceneLoaded fires, it
 * moves under newParent and restores those same local values there.
 */
using UnityEngine;

public class ReparentToHomeContainer : MonoBehaviour
{
	public GameObject newParent;
	
	
	Vector3 originalPosition;
	Vector3 originalRotation;
	
	void Awake()
	{
		originalPosition = transform.localPosition;
		originalRotation = transform.localRotation.eulerAngles;
	}	
	
	void OnEnable ()
	{
		// It only listens while enabled, so an object disabled at scene load stays where it is.
		FinishLoadScene.SceneLoaded += SceneLoaded;
	}
	
	void OnDisable()
	{
		FinishLoadScene.SceneLoaded -= SceneLoaded;
	}	
	
	void SceneLoaded()
	{
		transform.parent = newParent.transform;
		transform.localPosition = originalPosition;
		transform.localEulerAngles = originalRotation;
	}
}
