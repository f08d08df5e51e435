// The console host: plays the game from its boot scene and reads typed lines that stand in for touches.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Scenes.Register();
		// Loads the boot scene and then runs one second of game time, so its startup work is done
		// before the first command is read.
		Application.LoadLevel("00_Initialize");
		Host.Run(1f);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			// Splits on any whitespace into at most four words, so the fourth word, the send
			// argument, may itself contain spaces: "send Foo Bar a b" gives the argument "a b".
			string[] words = line.Trim().Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			switch (words[0])
			{
				case "send":
					if (words.Length < 3) { Console.WriteLine("usage: send <object> <method> [arg]"); break; }
					// GameObject.Find only sees active objects, so a hidden object is reported as
					// missing.
					GameObject target = GameObject.Find(words[1]);
					if (target == null) Console.WriteLine("no active object " + words[1]);
					else target.SendMessage(words[2], words.Length > 3 ? words[3] : null, SendMessageOptions.DontRequireReceiver);
					// One frame is run after each message, so its immediate effects show before
					// the next line is read.
					Host.RunFrame();
					break;
				case "wait":
					float seconds;
					if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Console.WriteLine("usage: wait <seconds>");
					else Host.Run(seconds);
					break;
				case "show":
					Show();
					break;
				case "quit":
					Application.Quit();
					break;
				default:
					Console.WriteLine("commands: send <object> <method> [arg], wait <seconds>, show, quit");
					break;
			}
		}
		// The input ran out without a quit command, so the game is told to quit here.
		if (!Host.quit) Application.Quit();
	}

	// The screen's stand-in: the active objects as a tree, and each label's text.
	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", time " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
			if (go.transform.parent == null) Show(go.transform, 1);
	}

	static void Show(Transform t, int depth)
	{
		// An inactive object hides its whole subtree, because its children are never visited.
		if (!t.gameObject.activeSelf) return;
		UILabel label = t.GetComponent<UILabel>();
		Console.WriteLine(new string(' ', depth * 2) + t.name + (label != null ? ": \"" + label.text + "\"" : ""));
		foreach (Transform child in t) Show(child, depth + 1);
	}
}
