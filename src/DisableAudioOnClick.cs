/*
 * The first click deactivates every listed object and clears audioEnabled. Later clicks find the
 * flag false and do nothing.
 */
using UnityEngine;

public class DisableAudioOnClick : MonoBehaviour {

	public GameObject[] objectsToDisable;
	private bool audioEnabled = true;

	void OnClick () {
		
		if(audioEnabled){
			audioEnabled = !audioEnabled;
			for(int a = 0; a < objectsToDisable.Length; a++){
				objectsToDisable[a].SetActive(audioEnabled);
			}
		}
		
	}
}
