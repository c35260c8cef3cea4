// Stand-in for the Unity engine (not Unity): input, stored settings, the application and device
// calls, sprites, sound and the UI parts that the scripts use. Nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Space, UpArrow, A, S, Z, Escape, Mouse0 }

	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		static HashSet<KeyCode> nextPressed = new HashSet<KeyCode>(), nextReleased = new HashSet<KeyCode>();

		// The host presses or releases a key; scripts see it during the next frame.
		public static void Press(KeyCode key) => nextPressed.Add(key);
		public static void Release(KeyCode key) => nextReleased.Add(key);

		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
		public static bool GetKeyUp(KeyCode key) => released.Contains(key);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

		internal static void NextFrame()
		{
			(pressed, nextPressed) = (nextPressed, pressed);
			(released, nextReleased) = (nextReleased, released);
			nextPressed.Clear();
			nextReleased.Clear();
		}
	}

	// Kept in memory for the process, so the values survive a scene reload.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		// Set by the host.
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// What the game asked for, for the host to see.
		public static string openedURL;
		public static bool quitRequested;

		public static void OpenURL(string url)
		{
			openedURL = url;
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			quitRequested = true;
			Console.WriteLine("Quit");
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	// A blank placeholder: only its name.
	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class AudioSource : Component
	{
		public float volume = 1f;
	}

	public class AudioClip : Object
	{
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}
