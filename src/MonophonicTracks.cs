using UnityEngine;

/// <summary>
/// One audio source per track; a track plays one clip at a time.
/// </summary>
public class MonophonicTracks : MonoBehaviour {

	public static MonophonicTracks instance;

	// Tracks 0 to 13 are used by the game.
	public int tracksCount = 14;
	private AudioSource[] tracks;

	void Awake(){
		instance = this;
		tracks = new AudioSource[tracksCount];
		for(int i = 0; i < tracksCount; i++){
			tracks[i] = gameObject.AddComponent<AudioSource>();
		}
	}

	public void Play(AudioClip clip, int track){
		Play(clip, track, 1f, 1f);
	}

	public void Play(AudioClip clip, int track, float pitch){
		Play(clip, track, pitch, 1f);
	}

	public void Play(AudioClip clip, int track, float pitch, float volume){
		tracks[track].Stop();
		tracks[track].clip = clip;
		tracks[track].pitch = pitch;
		tracks[track].volume = volume;
		tracks[track].Play();
	}
}
