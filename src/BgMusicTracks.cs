/*
 * Starts all music tracks together and eases each low-pass filter toward its target cutoff about
 * 60 times per second. EndMusic drops every target to zero so the music muffles away.
 */
using UnityEngine;
using System.Collections;

public class BgMusicTracks : MonoBehaviour 
{
	public AudioSource[] tracks;	
	public AudioLowPassFilter[] lpfs;
	
	public float[] smoothCutoff;
	
	float[] targetCutoff;
	
	void Awake()
	{
		// This array is sized from tracks, so lpfs and smoothCutoff need at least as many entries.
		targetCutoff = new float[tracks.Length];
	}
	
	public void StartMusic()
	{
		for (int i = 0 ; i < tracks.Length ; i++)
		{
			tracks[i].Play();
			targetCutoff[i] = 7000;
		}
		
		StartCoroutine(CutoffManager());
	}
	
	IEnumerator CutoffManager()
	{
		while(true)
		{
			for (int i = 0 ; i < tracks.Length ; i++)
				lpfs[i].cutoffFrequency = Mathf.Lerp(lpfs[i].cutoffFrequency, targetCutoff[i], (1f / 60f) * smoothCutoff[i]);
			yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1f / 60f));
		}
	}
	
	public void EndMusic()
	{
		for (int i = 0 ; i < tracks.Length ; i++)
		{
			targetCutoff[i] = 0;
			smoothCutoff[i] = 3;
		}
	}
}
