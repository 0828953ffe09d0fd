/*
 * Init plays soundFX on a track chosen from 6 to 9, because integer Random.Range excludes the
 * upper bound.
 */
using UnityEngine;

public class ExplodeSoundFX : MonoBehaviour {

	public AudioClip soundFX;

	public void Init(){
		MonophonicTracks.instance.Play(soundFX,Random.Range(6,10));
	}
}
