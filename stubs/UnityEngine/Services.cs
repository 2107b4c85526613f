// Stand-in for the Unity engine's services and plain components: save data, resources, input, screen, sound and
// the rest. What would be drawn, played or felt on a device is printed instead.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>
		/// Held only in memory, unlike Unity, which writes them to disk; the runner saves them
		/// itself after each command.
		/// </summary>
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Resources
	{
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static Object Load(string path) { return prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null; }
	}

	public enum SystemLanguage { Chinese, English }

	public static class Application
	{
		public static int targetFrameRate;
		public static SystemLanguage systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.Chinese : SystemLanguage.English;
		internal static bool quitting;

		// The scene opens at the end of the frame.
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		/// <summary>
		/// Only raises a flag that the runner checks before reading its next command, unlike Unity,
		/// which ends the player.
		/// </summary>
		public static void Quit() { quitting = true; }
	}

	public enum TouchPhase { Began, Stationary }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static List<Touch> touches = new List<Touch>();
		internal static KeyCode? key;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280, unlike Unity, which reports the actual screen width.
		/// </summary>
		public const int width = 1280;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("[log] " + message); }
		public static void LogError(object message) { Console.WriteLine("[error] " + message); }
	}

	public static class GUI
	{
		internal static string clicked;

		// True once, in the frame when the runner clicked a button of that text.
		public static bool Button(Rect position, string text)
		{
			if (text != clicked)
				return false;
			clicked = null;
			return true;
		}
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("[device] vibrate"); }
	}

	public class HideInInspector : Attribute { }

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public float aspect;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		public void Play() { Console.WriteLine("[audio] " + clip?.name + " at volume " + volume); }
	}

	public class ParticleSystem : Component { }

	public class SpriteRenderer : Component { }

	public class Animator : Behaviour
	{
		internal Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Collision
	{
		public GameObject gameObject;
	}
}
