using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene as the Player does, from a prefs file, and keeps what the game prints.</summary>
public abstract class Harness
{
	protected readonly List<string> printed = new List<string>();
	protected string prefsFile;

	protected Harness()
	{
		Engine.Output = printed.Add;
		StoreScript.AnswerPaidForTest(false);
	}

	protected void Start(string scene, params string[] prefs)
	{
		prefsFile = Path.GetTempFileName();
		File.WriteAllLines(prefsFile, prefs);
		Commands.Start(scene, prefsFile);
	}

	protected static void Run(params string[] commands)
	{
		foreach (var command in commands) Commands.Run(command);
	}

	protected static GameObject Find(string name) { return Engine.FindAny(name); }
	protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
	protected static bool Drawn(string text) { return GUI.drawn.Exists(l => l.Contains(text)); }
	protected static object Field(object target, string name)
	{
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
	}

	/// <summary>Holds the mouse down (or lets it go) at a screen point for one frame.</summary>
	protected static void Mouse(bool held, float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseHeld = held;
		Engine.Frame();
	}
}
