/*
 * When disabled, resets the main camera's background to white, if a main camera exists.
 */
using UnityEngine;

public class ChangeSkyColor : MonoBehaviour 
{
	void OnDisable()
	{
		if (Camera.main != null)
			Camera.main.backgroundColor = Color.white;
	}
}
