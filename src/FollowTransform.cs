/*
 * Holds this object at the offset from target measured in Start. After Explode it copies the
 * target's local rotation until Init restores the saved one. Each frame it also maps its position
 * to a 240-unit grid, and when GlobalStuff accepts the chunk as new it logs a city name and
 * broadcasts Init.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour {
	public Transform target;
	private Vector3 delta;
	private Transform myTransform;
	private Quaternion originalRotation;
	private bool followRotation;

	public void Explode(){
		followRotation = true;
	}

	void Awake(){
		myTransform = transform;
		originalRotation = myTransform.localRotation;
	}

	void Start () {
		delta = (target.position - transform.position);
	}

	public void Init(){
		followRotation = false;
		myTransform.localRotation = originalRotation;
	}
	
	void Update () {
		myTransform.position = target.position+delta;

		if(followRotation){
			myTransform.localRotation = target.localRotation;
		}

		// Entering a 240-unit chunk not seen lately restarts the generators this object carries.
		Vector3 chunk = new Vector3(Mathf.Round(myTransform.position.x / 240), 0, Mathf.Round(myTransform.position.z / 240));
		// For example, position (130, y, -370) rounds to chunk (1, 0, -2). Height is dropped, so y
		// never changes the chunk.
		if(GlobalStuff.instance.AddChunkCoordinate(chunk)){
			print("Entering " + GlobalStuff.instance.cityNamesGenerator.GetCityName());
			BroadcastMessage("Init");
		}
	}
}
