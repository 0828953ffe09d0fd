/*
 * Plays a random clip from clips each time the object is re-enabled, but not on its first enable.
 */
using UnityEngine;

public class PlayRandomAudioClip : MonoBehaviour 
{
	public AudioClip[] clips;
	private bool firstTime = true;
	
	void OnEnable()
	{
		if (!firstTime)
			MonophonicTracks.instance.Play(clips[Random.Range(0, clips.Length)], 5, RandomExt.RandomFloatBetween(0.8f, 1.2f));
		else
			firstTime = false;
	}
}
