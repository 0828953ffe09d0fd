// Stand-in for Unity's camera, screen, renderers, particles and Animator (UnityEngine): they keep
// the state the scripts set and read; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float aspect = (float)Screen.width / Screen.height;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public Color backgroundColor;

		// The active camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.camera != null && go.camera.enabled) return go.camera;
				return null;
			}
		}
	}

	public class Material
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material() { }
		public Material(Material source) { offsets = new Dictionary<string, Vector2>(source.offsets); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; offsets.TryGetValue(propertyName, out v); return v; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		/// <summary>
		/// Returns the stored material itself, whereas Unity's renderer.material hands back a copy
		/// made for that renderer.
		/// </summary>
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		string state;
		// Stand-in for an animation event: while clipBool is set, clipEvent is sent every clipLength seconds.
		public string clipEvent, clipBool;
		public float clipLength = 1;
		float clipTime;

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; bools.TryGetValue(name, out v); return v; }
		/// <summary>
		/// Sets the state at once, so GetCurrentAnimatorStateInfo reports it straight away; in
		/// Unity, Play takes effect only at the animator's next update.
		/// </summary>
		public void Play(string stateName) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }

		void Update()
		{
			if (clipEvent == null || !GetBool(clipBool)) return;
			clipTime += Time.deltaTime;
			if (clipTime < clipLength) return;
			clipTime -= clipLength;
			SendMessage(clipEvent, SendMessageOptions.DontRequireReceiver);
		}
	}
}
