// Stand-in for the Unity engine (UnityEngine), not Unity's code: simulated time, the screen, the
// input the host sets, random numbers, logging, level loading, the Resources folder of the build
// output, in-memory PlayerPrefs and the immediate-mode GUI calls the scripts make.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return 1 / 60f; } }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance()
		{
			time += deltaTime;
			realtimeSinceStartup += deltaTime;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape, LeftControl, LeftAlt }

	public struct Touch
	{
		public int fingerId, tapCount;
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseButton; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.mouseUp; }
		public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		public static int touchCount { get { return Engine.touches.Count; } }
		public static Touch GetTouch(int index) { return Engine.touches[index]; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// The upper bound is excluded; an empty range gives min.
		public static int Range(int min, int max) { return max > min ? random.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message?.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.Print("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Engine.Print("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }

		// The scene is replaced at the start of the next frame; names match ignoring case.
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
	}

	// Reads the Resources folder of the build output: text files give a TextAsset, .png a
	// Texture2D, .wav an AudioClip, each named by its path; a missing file gives null.
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Load(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object asset))
				return asset;
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*") : new string[0];
			if (files.Length == 0)
				return null;
			byte[] data = File.ReadAllBytes(files[0]);
			switch (Path.GetExtension(files[0]))
			{
				case ".png":
					asset = new Texture2D(BigEndian(data, 16), BigEndian(data, 20));
					break;
				case ".wav":
					asset = new AudioClip { length = WavLength(data) };
					break;
				default:
					asset = new TextAsset { text = System.Text.Encoding.UTF8.GetString(data) };
					break;
			}
			asset.name = path;
			return loaded[path] = asset;
		}

		static int BigEndian(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }

		// Seconds: the data chunk's size over the format's bytes per second.
		static float WavLength(byte[] d)
		{
			int byteRate = 0;
			for (int i = 12; i + 8 <= d.Length; i += 8 + BitConverter.ToInt32(d, i + 4))
			{
				string id = System.Text.Encoding.ASCII.GetString(d, i, 4);
				if (id == "fmt ")
					byteRate = BitConverter.ToInt32(d, i + 16);
				else if (id == "data")
					return byteRate == 0 ? 0 : BitConverter.ToInt32(d, i + 4) / (float)byteRate;
			}
			return 0;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}

	// Labels are remembered, with their screen point (origin top left), for the text screen.
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void DrawTexture(Rect position, Texture image) { }

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Vector3 at = matrix.MultiplyPoint(new Vector3(position.x, position.y, 0));
			Engine.guiLabels.Add(text + " at (" + at.x.ToString("0") + ", " + at.y.ToString("0") + ")");
		}
	}
}
