/*
 * Six seconds after the game starts, sets the camera background to newBg's color with the alpha
 * forced to zero.
 */
using UnityEngine;
using System.Collections;

public class ChangeBg : MonoBehaviour 
{
	public Color newBg;
	
	void OnEnable ()
	{
		GlobalStuff.GameStarted += HandleGameStarted;
	}
	
	void OnDisable()
	{
		GlobalStuff.GameStarted -= HandleGameStarted;
	}
	
	void HandleGameStarted()
	{
		StartCoroutine(Change(6));
	}
	
	public IEnumerator Change(float delay)
	{
		yield return new WaitForSeconds(delay);
		GetComponent<Camera>().backgroundColor = new Color(newBg.r, newBg.g, newBg.b, 0);
	}
}
