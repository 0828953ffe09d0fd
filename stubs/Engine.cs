// Stand-in for the Unity player loop (not Unity API): the host builds a scene, then calls Frame or
// Run; Engine wakes the scene, steps fixed updates and physics, updates, coroutines and late updates.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool loaded;
		internal static int frameCount;
		static float fixedLeft;

		// Drops every object and coroutine and resets time; PlayerPrefs stay.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (!go.destroyed && go.transform.parent == null) go.DestroyTree();
			objects.Clear();
			AudioSource.playing.Clear();
			coroutines.Clear();
			loaded = false;
			frameCount = 0;
			fixedLeft = 0;
			Time.Reset();
			Input.Reset();
			Physics.Reset();
		}

		// The objects made before the first frame are the loaded scene: all wake, then all enable.
		static void Load()
		{
			loaded = true;
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.live && !b.awoken) { b.awoken = true; b.Invoke("Awake"); }
				}
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) go.Wake();
		}

		static List<Behaviour> Running()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components) if (c is Behaviour && ((Behaviour)c).isOn) list.Add((Behaviour)c);
			return list;
		}

		static void Call(string method)
		{
			foreach (Behaviour b in Running())
			{
				if (!b.isOn) continue;
				if (!b.started) { b.started = true; b.Invoke("Start"); }
				if (b.isOn) b.Invoke(method);
			}
		}

		// One frame of 1/60 s of real time.
		public static void Frame()
		{
			if (!loaded) Load();
			frameCount++;
			Time.realtimeSinceStartup += frameTime;
			float delta = frameTime * Time.timeScale;
			fixedLeft += delta;
			while (fixedLeft >= Time.fixedDeltaTime)
			{
				fixedLeft -= Time.fixedDeltaTime;
				Time.inFixed = true;
				Time.fixedTime += Time.fixedDeltaTime;
				Time.time = Time.fixedTime;
				Call("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Resume(true);
				Time.inFixed = false;
			}
			Time.time = Time.fixedTime + fixedLeft;
			Time.deltaTime = delta;
			Call("Update");
			Resume(false);
			Call("LateUpdate");
			Input.EndFrame();
		}

		// That many seconds of frames, in real time.
		public static void Run(float seconds)
		{
			for (int i = 0; i < (int)Math.Round(seconds / frameTime); i++) Frame();
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, name = name };
			// An owner that is not live gets a finished coroutine with no message, while Unity
			// logs an error when a coroutine is started on an inactive object.
			if (!owner.live) { co.done = true; return co; }
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.frame = frameCount;
			if (co.done || !co.routine.MoveNext()) { co.done = true; return; }
			co.wait = co.routine.Current;
			WaitForSeconds w = co.wait as WaitForSeconds;
			if (w != null) co.until = Time.time + w.seconds;
		}

		static bool Ready(Coroutine co, bool fixedStep)
		{
			if (co.wait is WaitForFixedUpdate) return fixedStep;
			if (fixedStep) return false;
			if (co.wait is WaitForSeconds) return Time.time >= co.until;
			if (co.wait is Coroutine) return ((Coroutine)co.wait).done;
			return co.frame < frameCount;
		}

		static void Resume(bool fixedStep)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && Ready(co, fixedStep)) Step(co);
			coroutines.RemoveAll(c => c.done);
		}
	}

	public class YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate : YieldInstruction { }

	public static class Time
	{
		internal static bool inFixed;
		static float delta = Engine.frameTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static float time { get; internal set; }
		internal static float fixedTime;
		/// <summary>
		/// This advances by exactly frameTime per Frame, not by the wall clock as in Unity, so
		/// tweens and audio that read it are repeatable.
		/// </summary>
		public static float realtimeSinceStartup { get; internal set; }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } internal set { delta = value; } }

		internal static void Reset()
		{
			time = fixedTime = realtimeSinceStartup = 0;
			timeScale = 1;
			delta = Engine.frameTime;
		}
	}
}
