// The trailer scene, built in code: the trailer rig on its "intro" path, its objective, the bomb,
// three cameras, the clock, the showcase camera and the music-driven props.
using System;
using UnityEngine;

/// <summary>
/// Build makes the trailer objects and keeps the ones Play watches in static fields; Play then
/// steps the engine and reports on them, so Build must run first.
/// </summary>
public class TrailerScene
{
	public static GameObject trailerObject, objective, cameraDescent, cameraIntro, cameraAfter, clock, speaker;

	public static void Build()
	{
		Engine.Reset();
		GameObject path = GameScene.Make("Intro Path", null, Vector3.zero, typeof(iTweenPath));
		// The path named "intro" starts where the trailer rig stands, (0, 30, 40), and ends at (0,
		// -16, 12), above the objective at y -20.
		GameScene.With<iTweenPath>(path, p => { p.pathName = "intro"; p.nodes.AddRange(new Vector3[] { new Vector3(0, 30, 40), new Vector3(10, 5, 25), new Vector3(0, -16, 12) }); });

		objective = GameScene.Make("Frank", null, new Vector3(0, -20, 0), typeof(Animator));
		objective.GetComponent<Animator>().Play("Walk2");
		GameObject bomb = GameScene.Make("Bomb", null, new Vector3(3, -20, -4));
		trailerObject = GameScene.Make("Trailer", null, new Vector3(0, 30, 40), typeof(trailer));
		// A child of the rig, so it moves with it.
		cameraDescent = GameScene.Make("Camera Descent", trailerObject, Vector3.zero, typeof(Camera));
		cameraIntro = GameScene.Make("Camera Intro", null, new Vector3(6, -18, 8), typeof(Camera));
		cameraAfter = GameScene.Make("Camera After", null, new Vector3(-6, -17, -8), typeof(Camera));
		// Inactive at start, so only the descent and intro cameras begin active.
		cameraAfter.SetActive(false);
		GameScene.With<trailer>(trailerObject, t => { t.objective = objective; t.bomb = bomb; t.camara = cameraDescent; t.camaraintro = cameraIntro; t.camerafter = cameraAfter; t.walkSpeed = 1.5f; });

		clock = GameScene.Make("reloj", null, new Vector3(3, -19, -4), typeof(TweenScale));
		// Grows to twice its size once enabled, which Play reports.
		GameScene.With<TweenScale>(clock, t => { t.to = new Vector3(2, 2, 2); t.enabled = false; });

		GameScene.With<SkiCam>(GameScene.Make("Showcase Camera", null, new Vector3(0, 3, 10), typeof(Camera), typeof(SkiCam)), c => c.target = objective.transform);
		GameScene.Make("Snow Field", null, new Vector3(0, -21, 0), typeof(Renderer), typeof(UVMove));

		// A playing clip with sample data drives the speaker's scale.
		speaker = GameScene.Make("Speaker", null, new Vector3(-3, -20, 0), typeof(AudioSource), typeof(musicReact));
		speaker.GetComponent<musicReact>().amplitude = 0.002f;
		// One second of a 220 Hz sine at 44100 samples per second: sample i is sin(2π · 220 · i /
		// 44100), which makes 220 full cycles.
		float[] samples = new float[44100];
		for (int i = 0; i < samples.Length; i++) samples[i] = (float)Math.Sin(i * 2 * Math.PI * 220 / 44100);
		AudioSource source = speaker.GetComponent<AudioSource>();
		source.clip = new AudioClip { name = "trailer-theme", samples = samples };
		source.Play();
	}

	// Runs the cinematic, printing each change of the active cameras and the clock's start.
	public static void Play(float seconds)
	{
		string last = null;
		// Assumes 60 frames per second, so Play(10) steps 600 frames.
		for (int frame = 0; frame < seconds * 60; frame++)
		{
			Engine.Frame();
			string now = "";
			foreach (GameObject go in new GameObject[] { cameraDescent, cameraIntro, cameraAfter })
				if (go.activeInHierarchy) now += go.name + " ";
			if (clock.GetComponent<TweenScale>().enabled) now += "and the clock runs";
			// last starts null, so the first frame always prints; after that, only changes print.
			if (now != last) Console.WriteLine(Time.realtimeSinceStartup.ToString("F1") + " s: " + now);
			last = now;
		}
		Console.WriteLine("trailer done: Frank at " + objective.transform.position + ", speaker scale " + speaker.transform.localScale);
	}
}
