/*
 * Turns each typed line into input or output for the game. Input commands set the Input state, run
 * one or more Engine frames, then clear that state again. Printing commands send text through
 * Engine.Output. Print and Flush share last and count, so a run of repeated lines prints as one
 * line with a count. Start registers the scenes, starts the engine and runs the first frame, and
 * it must come before any Run. Run reports bad arguments and unknown objects as a line instead of
 * throwing.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The typed commands: input for the next frames, running frames, and printing what is on the
	/// screen, an object, or the prefs.
	/// </summary>
	public static class Commands
	{
		/// <summary>
		/// The line waiting to be printed and how many times in a row it has come; null means
		/// nothing is waiting.
		/// </summary>
		static string last;
		static int count;

		/// <summary>Loads the scene from a fresh start and runs its first frame.</summary>
		public static void Start(string scene, string prefsFile = null)
		{
			Scenes.Register();
			Engine.Start(scene, prefsFile);
			Engine.Frame();
		}

		/// <summary>Prints a line; a run of identical lines prints once, with its count.</summary>
		public static void Print(string line)
		{
			// A repeat only raises the count, so three identical lines in a row print once,
			// followed by "(x3)".
			if (line == last) { count++; return; }
			Flush();
			last = line;
			count = 1;
		}

		public static void Flush()
		{
			// Only last is cleared here; count starts again at 1 when Print takes the next new
			// line.
			if (last != null) Console.WriteLine(count > 1 ? last + "  (x" + count + ")" : last);
			last = null;
		}

		public static void Run(string line)
		{
			// Text after '#' is a comment, and empty entries are dropped, so "tap  BuyButton # go"
			// gives the words tap and BuyButton.
			var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return;
			// Every word after the command, joined with single spaces, so names with spaces such
			// as "Main Camera" still resolve; commands with numeric arguments read words[1] onward
			// instead.
			string name = string.Join(" ", words.Skip(1));
			try
			{
				switch (words[0])
				{
					case "click": Click(Number(words[1]), Number(words[2])); break;
					// Click takes a top-left GUI point and flips it back, so passing Screen.height
					// minus y puts the mouse on the object's own x and y, which for HUD objects is
					// their screen point.
					case "tap": var p = Find(name).transform.position; Click(p.x, Screen.height - p.y); break;
					case "touch": var at = Find(name).transform.position; Touch(at, at); break;
					case "slide": Touch(Find(words[1]).transform.position, new Vector3(Number(words[2]), Number(words[3]), 0)); break;
					// The key is held for one frame, then released for one more, so scripts see
					// both the press and the release.
					case "key": Input.keysHeld.Add(name); Frames(1); Input.keysHeld.Remove(name); Frames(1); break;
					case "hold": Input.keysHeld.Add(name); break;
					case "let": Input.keysHeld.Remove(name); break;
					case "axis": Input.axes[words[1]] = Number(words[2]); break;
					case "move": Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4])); break;
					// Seconds become frames at the target frame rate, rounded; at a target of 60,
					// "wait 1.9" runs 114 frames.
					case "wait": Frames((int)Math.Round(Number(words[1]) * Application.targetFrameRate)); break;
					case "frames": Frames(int.Parse(words[1])); break;
					case "platform": Application.platform = Enum.Parse<RuntimePlatform>(words[1]); break;
					case "gui": GUI.drawn.ForEach(l => Engine.Output(l)); break;
					case "show": Show(Find(name)); break;
					case "prefs": foreach (var kv in PlayerPrefs.values) Engine.Output(kv.Key + " = " + kv.Value); break;
					case "load": Engine.Load(name); Frames(1); break;
					default: Engine.Output("unknown command " + words[0]); break;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is InvalidOperationException)
			{
				// Only these argument and lookup errors are reported as a line so that reading can
				// go on; any other exception still leaves Run.
				Engine.Output("cannot do '" + line.Trim() + "': " + e.Message);
			}
		}

		/// <summary>
		/// The invariant culture keeps '.' as the decimal point, whatever the machine's locale.
		/// </summary>
		static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

		static void Frames(int frames)
		{
			for (int i = 0; i < frames; i++) Engine.Frame();
		}

		static GameObject Find(string name)
		{
			var found = Engine.FindAny(name);
			// A missing name becomes an InvalidOperationException, which Run reports as "cannot do
			// ..." instead of failing later on null.
			if (found == null) throw new InvalidOperationException("no object " + name);
			return found;
		}

		/// <summary>A mouse press for one frame and its release for one more, at a GUI point (top-left origin).</summary>
		static void Click(float x, float y)
		{
			// Input.mousePosition has its origin at the bottom left, so the top-left y is flipped
			// against Screen.height.
			Input.mousePosition = new Vector3(x, Screen.height - y, 0);
			Input.mouseHeld = true;
			Frames(1);
			Input.mouseHeld = false;
			Frames(1);
		}

		/// <summary>A touch that begins at a screen point and ends on the next frame, where it has slid to.</summary>
		static void Touch(Vector3 at, Vector3 end)
		{
			// A Began touch for one frame, then an Ended touch at the end point for the next.
			Input.touches = new[] { new UnityEngine.Touch { position = new Vector2(at.x, at.y), phase = TouchPhase.Began } };
			Frames(1);
			Input.touches = new[] { new UnityEngine.Touch { position = new Vector2(end.x, end.y), phase = TouchPhase.Ended } };
			Frames(1);
			// Clearing the touches keeps the ended touch from being seen again on later frames.
			Input.touches = new UnityEngine.Touch[0];
		}

		static void Show(GameObject target)
		{
			var t = target.transform;
			Engine.Output(target.name + (target.activeInHierarchy ? " active" : " inactive") + ", tag " + target.tag + ", position " + t.position + ", scale " + t.localScale + ", angles " + t.localEulerAngles);
			foreach (var component in target.GetComponents<Component>())
			{
				// Takes every field the component's own class declares, static or not, public or
				// not, but none from its base classes; delegate fields such as event backers are
				// skipped.
				var fields = component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(f => !typeof(Delegate).IsAssignableFrom(f.FieldType));
				// Static fields are read with a null target.
				Engine.Output("  " + component.GetType().Name + ": " + string.Join(", ", fields.Select(f => f.Name + "=" + Text(f.GetValue(f.IsStatic ? null : component)))));
			}
		}

		static string Text(object value)
		{
			if (value == null) return "null";
			// Unity objects print by name, so a field holding a GameObject or a sprite stays one
			// word.
			if (value is UnityEngine.Object) return ((UnityEngine.Object)value).name;
			// Strings are excluded because they are enumerable as characters; other collections
			// print their items in brackets, each passed through Text again, so nested arrays
			// print nested.
			if (value is IEnumerable && !(value is string)) return "[" + string.Join(" ", ((IEnumerable)value).Cast<object>().Select(Text)) + "]";
			return value.ToString();
		}
	}
}
