/*
 * Scales the object each frame by the summed loudness of the audio output, added to its starting
 * scale on all three axes.
 */
using UnityEngine;
[System.Serializable]
public class musicReact : MonoBehaviour{
	public int detail = 500;
	public float minValue = 1.0f, amplitude = 0.1f;
	private float randomAmplitude = 1.0f;
	private Vector3 startScale;

	public void Start(){
		startScale = transform.localScale;
		randomAmplitude = Random.Range(1.0f, 3.0f);
	}

	public void Update(){
		float[] samples = new float[detail];
		// Raw output samples; their absolute values summed give the loudness.
		AudioListener.GetOutputData(samples, 0);
		float value = 0;
		
		for(int i=0; i<samples.Length; i++){
			value += System.Math.Abs(samples[i]);
		}
		
		// Example: 500 samples averaging 0.02 sum to 10, so amplitude 0.1 adds 1 to each axis.
		transform.localScale = new Vector3(value*amplitude + startScale.x, value*amplitude + startScale.y, value*amplitude + startScale.z);
	}
}
