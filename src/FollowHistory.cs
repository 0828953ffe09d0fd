/*
 * Moves a follower along the skier's recorded history. Each physics step it eases 15% of the way
 * toward one history entry shifted sideways by Perlin noise, and takes the rotation of an entry
 * nearer the array's end. A coroutine raises followingIndex every 0.2 to 0.7 seconds, moving the
 * chosen entry toward the array's start. At index 0, it subtracts 0 to 4 instead.
 */
using UnityEngine;
using System.Collections;

public class FollowHistory : MonoBehaviour {

	public int followingIndex;
	private SkierHistory skierHistory;
	private Transform myTransform;
	private float rand;
	public float noiseAmp = 20;

	void Awake(){
		skierHistory = GlobalStuff.instance.skier.GetComponent<SkierHistory>();
		myTransform = transform;
		Init();
	}

	public void Init(){
		rand = RandomExt.RandomFloatBetween(0,789123);
		StartCoroutine(PacoClose());
		followingIndex = 0;
	}

	void FixedUpdate() {
		// The noise term lies in roughly [-1, 1], so with noiseAmp 20 the x offset is about ±20
		// units. rand gives each follower its own noise row.
		Vector3 nextPosition = skierHistory.history[skierHistory.history.Length-1-followingIndex].position + Vector3.right*noiseAmp*Mathf.Pow((-1+2*Mathf.PerlinNoise(rand,Time.time*0.4f)),1);
		myTransform.position = Vector3.Lerp(myTransform.position,nextPosition,0.15f);

		// The later entry is used once followingIndex is at least 20. With 100 entries and
		// followingIndex 30, position reads entry 69 and rotation reads entry 89.
		int rotationIndex = (skierHistory.history.Length-1-followingIndex + 20 < skierHistory.history.Length)?skierHistory.history.Length-1-followingIndex + 20:skierHistory.history.Length-1-followingIndex;
		myTransform.rotation = skierHistory.history[rotationIndex].rotation;
	}

	IEnumerator PacoClose(){
		while(true){
			yield return new WaitForSeconds(RandomExt.RandomFloatBetween(0.2f,0.7f));
			if(skierHistory.history.Length-1-followingIndex > 0){
				followingIndex++;
			}else{
				followingIndex -= Random.Range(0,5);
			}
		}
	}
}
