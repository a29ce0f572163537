// Stand-in of the Unity engine (not Unity itself): application, time, screen, input, prefs,
// resources and the log, with only the members that the game's files call. The host sets the
// input state, the platform and the screen size.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum KeyCode { Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		// What OpenURL and Quit were asked for, for the host to print.
		public static string openedURL;
		public static bool isQuitting;

		public static int loadedLevel { get; internal set; }
		public static void LoadLevel (int index) { Engine.LoadScene (index); }
		public static void OpenURL (string url) { openedURL = url; }
		public static void Quit () { isQuitting = true; }
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		// Set by the host: button 0 held, the keys pressed this frame, the fingers down.
		public static bool mouseButton0;
		public static Vector3 mousePosition, acceleration;
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		public static readonly List<Touch> touches = new List<Touch> ();
		static bool mouseButton0WasDown;

		public static bool GetMouseButton (int button) { return button == 0 && mouseButton0; }
		public static bool GetMouseButtonDown (int button) { return GetMouseButton (button) && !mouseButton0WasDown; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && !mouseButton0 && mouseButton0WasDown; }
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains (key); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index) { return touches [index]; }

		public static void ResetInputAxes ()
		{
			mouseButton0 = mouseButton0WasDown = false;
			acceleration = Vector3.zero;
			keysDown.Clear ();
			touches.Clear ();
		}

		// A press or a key lasts one frame; a lifted finger is gone the frame after it Ended.
		internal static void EndFrame ()
		{
			mouseButton0WasDown = mouseButton0;
			keysDown.Clear ();
			touches.RemoveAll (t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < touches.Count; i++)
				touches [i] = new Touch { position = touches [i].position, phase = TouchPhase.Stationary };
		}
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue = 0) { return ints.TryGetValue (key, out int value) ? value : defaultValue; }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	// Assets are the blank files under Resources/ beside the library, by extension.
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		public static Object Load (string path)
		{
			if (!assets.TryGetValue (path, out Object asset))
			{
				string[] files = Directory.GetFiles (Path.Combine (AppContext.BaseDirectory, "Resources"), path + ".*");
				switch (files.Length == 0 ? "" : Path.GetExtension (files [0]))
				{
					case ".mat": asset = new Material (); break;
					case ".png": asset = new Texture2D (); break;
					case ".wav": asset = new AudioClip (); break;
				}
				if (asset != null) asset.name = path;
				assets [path] = asset;
			}
			return asset;
		}
		public static Object Load (string path, Type systemTypeInstance)
		{
			Object asset = Load (path);
			return systemTypeInstance.IsInstanceOfType (asset) ? asset : null;
		}
		public static T Load<T> (string path) where T : Object { return Load (path) as T; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}
}
