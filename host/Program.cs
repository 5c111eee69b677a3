// The start: does the engine's part. Loads the first scene and runs the commands read from standard input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

public static class Program
{
	const string Usage = "commands: frames N | touch X Y | move X Y | release X Y | click NAME | press NAME | unpress NAME | drag DX DY NAME | gui LABEL | screen | load SCENE | quit";

	public static int Main(string[] args)
	{
		bool development = false;
		string data = Path.Combine(Directory.GetCurrentDirectory(), "save");
		string scene = "AutoLogin";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--development") development = true;
			else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else if (args[i].StartsWith("-")) { Console.Error.WriteLine("usage: host [--development] [--data DIR] [SCENE]"); return 2; }
			else scene = args[i];
		}

		Engine.Reset(Path.GetFullPath(data));
		Debug.isDebugBuild = development;
		Scenes.Register();
		Engine.LoadScene(scene);

		string line;
		while (!Engine.HasQuit && (line = Console.In.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			try
			{
				if (!Run(line)) break;
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.Out.WriteLine("bad command: " + line + " (" + Usage + ")");
			}
		}
		return 0;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// The active object of that name or path; else the button that carries a label with that text,
	// as rows and buttons made from one prefab share their names.
	// The newest such label wins, as the overlay on top is made last; a line break is written \n in NAME.
	static GameObject Target(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go != null) return go;
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
			if (label.text.Replace("\n", "\\n") == name)
				for (Transform t = label.transform; t != null; t = t.parent)
					if (t.gameObject.GetComponents<Button>().Length > 0) { go = t.gameObject; break; }
		return go;
	}

	// One command; false to stop.
	static bool Run(string line)
	{
		int space = line.IndexOf(' ');
		string verb = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		string[] xy = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (verb)
		{
			case "frames":
				Engine.Frames(rest.Length == 0 ? 1 : int.Parse(rest, CultureInfo.InvariantCulture));
				return true;
			case "touch":
				Engine.Touch(Number(xy[0]), Number(xy[1]));
				return true;
			case "move":
				Engine.Move(Number(xy[0]), Number(xy[1]));
				return true;
			case "release":
				Engine.Release(Number(xy[0]), Number(xy[1]));
				return true;
			case "click":
			case "press":
			case "unpress":
				GameObject go = Target(rest);
				if (go == null) { Console.Out.WriteLine("no active object " + rest); return true; }
				if (verb == "click") UICamera.Click(go);
				else UICamera.Press(go, verb == "press");
				return true;
			case "drag":
				string[] parts = rest.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
				string name = parts.Length > 2 ? parts[2] : "";
				GameObject dragged = Target(name);
				if (dragged == null) { Console.Out.WriteLine("no active object " + name); return true; }
				UICamera.Drag(dragged, new Vector2(Number(xy[0]), Number(xy[1])));
				return true;
			case "gui":
				Engine.ClickGui(rest);
				return true;
			case "screen":
				Console.Out.Write(Engine.Dump());
				Console.Out.Flush();
				return true;
			case "load":
				Engine.LoadScene(rest);
				return true;
			case "quit":
				Application.Quit();
				return false;
		}
		Console.Out.WriteLine("unknown command: " + line + " (" + Usage + ")");
		return true;
	}
}
