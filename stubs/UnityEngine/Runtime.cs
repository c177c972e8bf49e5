// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, Resources, Screen, Application, Time and
// Debug. Opening a page, quitting and loading a level print what they do.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, Android, IPhonePlayer }

	/// <summary>Kept in memory; Save writes them to the host's file, if it gave one, a key a line.</summary>
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		static string file;

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		public static void Save()
		{
			if (file != null) File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + (kv.Value is string ? "\"" + kv.Value + "\"" : kv.Value)));
		}

		/// <summary>Starts from the file's keys (a string value is quoted), or none.</summary>
		public static void Open(string path)
		{
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path).Where(l => l.Contains('=')))
			{
				string key = line.Substring(0, line.IndexOf('=')), value = line.Substring(key.Length + 1);
				values[key] = value.StartsWith("\"") ? (object)value.Trim('"') : int.Parse(value);
			}
		}
	}

	/// <summary>Loads from Assets/Resources beside the program; a missing file loads as null.</summary>
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (Engine.constructing) throw new InvalidOperationException("Load is not allowed in a MonoBehaviour constructor, call it in Awake or Start");
			string file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path);
			if (systemTypeInstance == typeof(AudioClip))
				return File.Exists(file + ".wav") ? new AudioClip { name = Path.GetFileName(path) } : null;
			if (!File.Exists(file + ".png")) return null;
			// A PNG's size stands big-endian in its header chunk, at bytes 16 and 20.
			var png = File.ReadAllBytes(file + ".png");
			return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))) { name = Path.GetFileName(path) };
		}
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
		public static ScreenOrientation orientation;
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		/// <summary>The device's frame rate, which sets the frame time.</summary>
		public static int targetFrameRate = 60;

		public static void LoadLevel(string name) { Debug.Log("LoadLevel " + name); Engine.LoadAfterFrame(name); }
		public static void LoadLevel(int index) { LoadLevel(Engine.scenes[index].Key); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { Debug.Log("Quit"); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float deltaTime { get { return 1f / Application.targetFrameRate; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output(message == null ? "Null" : message.ToString()); }

		// Lines are drawn in the editor's scene view only, which is not there.
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}
}
