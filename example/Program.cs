// Does Unity's part for the game: loads the game scene (or the trailer scene with the argument
// "trailer"), reads typed commands as the touch screen, runs frames and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		PlayerPrefs.path = Environment.GetEnvironmentVariable("SKI_PREFS") ?? Path.Combine(Directory.GetCurrentDirectory(), "game.prefs");
		PlayerPrefs.Load();
		bool trailer = args.Length > 0 && args[0] == "trailer";
		if (trailer)
		{
			TrailerScene.Build();
			TrailerScene.Play(50);
		}
		else GameScene.Build();
		// After the trailer, commands are read only when they are piped in.
		string line;
		while ((!trailer || Console.IsInputRedirected) && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string arg = words.Length > 1 ? words[1] : "";
			switch (words[0])
			{
				case "click": Click(arg); break;
				case "hold": Input.SetTouch(true); break;
				case "release": Input.SetTouch(false); break;
				case "tap": Input.SetTouch(true); Input.SetTouch(false); break;
				case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg)); break;
				case "run": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "show": Show(); break;
				case "": break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}
		Console.WriteLine("coins " + PlayerPrefs.GetInt("coins") + ", best score " + PlayerPrefs.GetFloat("best-score").ToString("N0"));
		PlayerPrefs.Save();
	}

	// NGUI sends OnClick to the object tapped.
	public static void Click(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null) Console.WriteLine("nothing named " + name);
		else target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	// Prints the labels that can be seen: none under a widget at alpha 0 or a scale of zero.
	public static void Show()
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Untagged"))
		{
			UILabel label = go.GetComponent<UILabel>();
			if (label == null || !Visible(go.transform)) continue;
			string path = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
			Console.WriteLine(path + ": " + label.text);
		}
	}

	static bool Visible(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			UIWidget widget = t.GetComponent<UIWidget>();
			if ((widget != null && widget.alpha == 0) || t.localScale == Vector3.zero) return false;
		}
		return true;
	}
}
