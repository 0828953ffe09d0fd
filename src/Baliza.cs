/*
 * Spins the object around its own up axis at 300 degrees per second.
 */
using UnityEngine;

public class Baliza : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
		transform.RotateAround(transform.position, transform.up, Time.deltaTime * 300f);	
	}
}
