using UnityEngine;

public class SkierHistory : MonoBehaviour {

	public int length = 100;
	// Newest last, one entry per physics step.
	public HistoryPlace[] history;
	private Transform myTransform;

	void Awake(){
		myTransform = transform;
		history = new HistoryPlace[length];
		// Filled with the starting pose so followers can read it at once.
		for(int i = 0; i < length; i++){
			history[i] = new HistoryPlace(myTransform.position, myTransform.rotation);
		}
	}

	void FixedUpdate(){
		for(int i = 0; i < length - 1; i++){
			history[i] = history[i + 1];
		}
		history[length - 1] = new HistoryPlace(myTransform.position, myTransform.rotation);
	}
}
