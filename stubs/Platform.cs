// Stand-in for Unity's platform services (UnityEngine): touch screen and keyboard input, the
// application (screenshots, network state), PlayerPrefs, the console log, and Social, the Google
// Play sign-in, achievement and leaderboard service, which answers success unless told to fail.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None, Space, Return, Escape, F12 }

	public static class Input
	{
		static bool held, down;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		// Stand-in setters for the host: a touch going down or up, a key pressed this frame.
		public static void SetTouch(bool hold) { if (hold && !held) down = true; held = hold; }
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		public static bool GetMouseButton(int button) { return button == 0 && (held || down); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		internal static void EndFrame() { down = false; keysDown.Clear(); }
		internal static void Reset() { held = false; EndFrame(); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		// Stand-in setting: the network the device reports.
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		// A blank 1x1 PNG stands for the picture.
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		// Stand-in setting: the file Save writes and Load reads; none keeps them in memory only.
		public static string path;

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			if (path == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
				lines.Add((pair.Value is int ? "i" : pair.Value is float ? "f" : "s") + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(path, lines);
		}

		public static void Load()
		{
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split(new[] { '\t' }, 3);
				if (p[0] == "i") SetInt(p[1], int.Parse(p[2], CultureInfo.InvariantCulture));
				else if (p[0] == "f") SetFloat(p[1], float.Parse(p[2], CultureInfo.InvariantCulture));
				else SetString(p[1], p[2]);
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public class LocalUser
	{
		public void Authenticate(Action<bool> callback) { Social.Answer("authenticate", callback); }
	}

	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser();
		// Stand-in setting: whether the service answers success.
		public static bool succeed = true;
		// Stand-in record of what the service received.
		public static readonly List<string> received = new List<string>();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Answer("progress " + achievementID + " " + progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Answer("score " + score + " " + board, callback); }

		internal static void Answer(string what, Action<bool> callback)
		{
			Console.WriteLine("Social: " + what + (succeed ? " (success)" : " (failure)"));
			received.Add(what);
			callback(succeed);
		}
	}
}
