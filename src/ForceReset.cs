/*
 * Calls GameDataLoader.ResetItemsData once, from Start.
 */
using UnityEngine;

public class ForceReset : MonoBehaviour {

	void Start(){
		GameDataLoader.ResetItemsData();
	}
}
