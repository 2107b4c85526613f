// The runner: it does the engine's part, opening the first scene and running one frame after each typed command.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

public static class Program
{
	const string SaveFile = "playerprefs.txt";

	public static int Main(string[] args)
	{
		try
		{
			Start();
			if (File.Exists(SaveFile))
				foreach (string[] pair in File.ReadAllLines(SaveFile).Select(l => l.Split('=')))
					PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			string line;
			while (!Application.quitting && (line = input.ReadLine()) != null)
			{
				Do(line);
				File.WriteAllLines(SaveFile, PlayerPrefs.ints.Select(p => p.Key + "=" + p.Value));
			}
			return 0;
		}
		catch (Exception e)
		{
			Console.WriteLine(e);
			return 1;
		}
	}

	// A fresh launch: no objects, no save data, the prefabs registered and the first scene opened.
	public static void Start()
	{
		Engine.Reset();
		Advertisement.isInitialized = false;
		UI_Loading._DidGameGlobalControllerCreate = false;
		Engine.sceneBuilder = scene => Scenes.All[scene]();
		Engine.Build(Scenes.Prefabs);
		Application.LoadLevel("UILoading0");
		Engine.Frame();
	}

	// Echoes one command, passes on its input, then runs its frames.
	public static void Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;
		Console.WriteLine("> " + line.Trim());
		string arg = words.Length > 1 ? string.Join(" ", words.Skip(1)) : null;
		int frames = 1;
		switch (words[0])
		{
		case "wait":
			frames = int.Parse(arg);
			break;
		case "touch":
			Input.touches = words.Skip(1).Select(x => new Touch { position = new Vector2(float.Parse(x), 360), phase = TouchPhase.Began }).ToList();
			break;
		case "release":
			Input.touches.Clear();
			break;
		case "key":
			Input.key = Enum.Parse<KeyCode>(arg);
			break;
		case "click":
			Clickable button = GameObject.Find(arg)?.GetComponent<Clickable>();
			if (button != null)
				button.touched = true;
			else
				GUI.clicked = arg;
			break;
		case "drag":
			(UnityEngine.Object.FindObjectOfType(typeof(UIScrollView)) as UIScrollView).MoveRelative(new Vector3(float.Parse(arg), 0, 0));
			break;
		case "load":
			if (Scenes.All.ContainsKey(arg))
				Application.LoadLevel(arg);
			else
				Console.WriteLine("no scene " + arg);
			break;
		case "show":
			break;
		default:
			Console.WriteLine("commands: wait N, touch X [X2], release, key Escape, click NAME, drag DX, load SCENE, show [NAME]");
			break;
		}
		for (int i = 0; i < frames; i++)
			Engine.Frame();
		// The screen as the player sees it, once its frame has run.
		if (words[0] == "show")
			foreach (GameObject go in arg == null ? Engine.objects.Where(g => g.transform.parent == null).ToArray() : new[] { GameObject.Find(arg) })
				if (go == null)
					Console.WriteLine("nothing active is named " + arg);
				else
					Show(go.transform, "");
	}

	// The active objects under t, indented, with label texts, sprite colours, tween directions and animator flags.
	static void Show(Transform t, string indent)
	{
		if (!t.gameObject.activeSelf)
			return;
		string line = indent + t.gameObject.name;
		foreach (Component c in t.gameObject.components)
		{
			if (c is UILabel label)
				line += " \"" + label.text + "\"";
			else if (c is UISprite sprite)
				line += " alpha " + sprite.alpha + " colour " + sprite.color;
			else if (c is UITweener tween)
				line += " " + tween.GetType().Name + " " + tween.played;
			else if (c is Animator animator)
				line += string.Concat(animator.bools.Where(b => b.Value).Select(b => " " + b.Key));
		}
		Console.WriteLine(line);
		foreach (Transform child in t.children)
			Show(child, indent + "  ");
	}
}
