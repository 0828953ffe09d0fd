/*
 * Scrolls a texture offset on the renderer's material, along U or, with updown, along V: around
 * moves it steadily with time, and wave swings it between 0 and scrollLenght. With both set, wave
 * is written last and wins.
 */
using UnityEngine;

[System.Serializable]
public class UVMove : MonoBehaviour {
    public float scrollSpeed = 0.05f, scrollLenght=0.1f;
    public string texname = "_MainTex2";
    public bool around = false, wave = true, updown = false;
	private float offset;
    public void Update()
    {
		if (!updown){
			if(around){
				offset = Time.time * scrollSpeed;
				renderer.material.SetTextureOffset(texname, new Vector2(offset, 0));
			}
			if(wave){
				// At the defaults it peaks at 2 seconds.
				offset = Mathf.PingPong(Time.time*scrollSpeed, scrollLenght);
				renderer.material.SetTextureOffset(texname, new Vector2(offset, 0));
			}
		}
		else{
			if(around){
				offset = Time.time * scrollSpeed;
				renderer.material.SetTextureOffset(texname, new Vector2(0, offset));
			}
			if(wave){
				offset = Mathf.PingPong(Time.time*scrollSpeed, scrollLenght);
				renderer.material.SetTextureOffset(texname, new Vector2(0, offset));
			}
		}
	}
}
