/*
 * Declares a component whose Start and Update do nothing.
 */
using UnityEngine;

public class DespawnDelayed : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
