// Stand-in for the Unity engine's player loop, for the host that plays the game (the Player): the
// scenes in build order, loading, frames of 1/60 s, coroutines, messages and box contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Where printed lines go.</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>Every object of the loaded scene, active or not.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static KeyValuePair<string, Action>[] scenes = new KeyValuePair<string, Action>[0];
		public static string scene;
		internal static bool constructing;

		static string pending;
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>>();

		/// <summary>A fresh start: no input, the default screen and platform, the prefs of the file (or none), then the scene.</summary>
		public static void Start(string sceneName, string prefsFile = null)
		{
			Input.Reset();
			PlayerPrefs.Open(prefsFile);
			Screen.width = 960;
			Screen.height = 640;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.targetFrameRate = 60;
			Time.time = 0;
			Load(sceneName);
		}

		public static void Load(string sceneName)
		{
			var build = scenes.First(s => s.Key == sceneName).Value;
			objects.Clear();
			routines.Clear();
			touching.Clear();
			pending = null;
			Time.timeSinceLevelLoad = 0;
			scene = sceneName;
			build();
		}

		internal static void LoadAfterFrame(string sceneName) { pending = sceneName; }

		public static GameObject FindAny(string name) { return objects.FirstOrDefault(g => g.name == name); }

		public static void Frame()
		{
			Input.NextFrame();
			foreach (var behaviour in Live())
				if (!behaviour.started)
				{
					behaviour.started = true;
					Call(behaviour, "Start", null);
				}
			foreach (var routine in routines.ToArray())
				if (!routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
				else if (Time.time >= routine.resumeAt) Step(routine);
			foreach (var behaviour in Live())
				if (behaviour.started) Call(behaviour, "Update", null);
			Contacts();
			GUI.drawn.Clear();
			foreach (var behaviour in Live())
			{
				GUI.enabled = true;
				if (behaviour.started) Call(behaviour, "OnGUI", null);
			}
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			if (pending != null) Load(pending);
		}

		/// <summary>A coroutine runs to its first yield at once; deactivating its object stops it.</summary>
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			bool more = false;
			try { more = routine.body.MoveNext(); }
			catch (Exception e) { Report(e, routine.owner, "coroutine"); }
			var wait = more ? routine.body.Current as WaitForSeconds : null;
			// yield null resumes on the next frame.
			if (!more) routines.Remove(routine);
			else routine.resumeAt = Time.time + (wait != null ? wait.seconds : Time.deltaTime / 2);
		}

		/// <summary>Enabled behaviours on active objects, checked as each is reached.</summary>
		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (var g in objects.ToArray())
				foreach (var behaviour in g.components.OfType<MonoBehaviour>().ToArray())
					if (g.activeInHierarchy && behaviour.enabled) yield return behaviour;
		}

		/// <summary>Calls the method, public or not, on every behaviour of the object that has it.</summary>
		internal static bool Send(GameObject target, string methodName, object value)
		{
			bool received = false;
			foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToArray())
				received |= Call(behaviour, methodName, value);
			return received;
		}

		internal static bool Call(MonoBehaviour behaviour, string methodName, object value)
		{
			MethodInfo method = null;
			for (var type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
				method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
			if (method == null) return false;
			// A script's exception is printed and the frame goes on, as in the engine.
			try { method.Invoke(behaviour, method.GetParameters().Length == 1 ? new[] { value } : null); }
			catch (TargetInvocationException e) { Report(e.InnerException, behaviour, methodName); }
			return true;
		}

		internal static void Report(Exception e, Component component, string where)
		{
			Output(e.GetType().Name + ": " + e.Message + " in " + component.GetType().Name + "." + where);
		}

		/// <summary>Boxes under different top-level objects that overlap: a trigger enters once and exits when they part, others collide.</summary>
		static void Contacts()
		{
			var boxes = Physics.Boxes();
			var now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (Top(boxes[i]) != Top(boxes[j]) && Physics.Touching(boxes[i], boxes[j])) now.Add(Tuple.Create(boxes[i], boxes[j]));
			foreach (var pair in now)
			{
				if (pair.Item1.isTrigger || pair.Item2.isTrigger)
				{
					if (!touching.Contains(pair)) Trigger(pair, "OnTriggerEnter");
				}
				else Collide(pair, touching.Contains(pair) ? "OnCollisionStay" : "OnCollisionEnter");
			}
			foreach (var pair in touching.Where(pair => !now.Contains(pair)))
				if (pair.Item1.isTrigger || pair.Item2.isTrigger) Trigger(pair, "OnTriggerExit");
				else Collide(pair, "OnCollisionExit");
			touching = now;
		}

		static void Trigger(Tuple<BoxCollider, BoxCollider> pair, string message)
		{
			Send(pair.Item1.gameObject, message, pair.Item2);
			Send(pair.Item2.gameObject, message, pair.Item1);
		}

		static void Collide(Tuple<BoxCollider, BoxCollider> pair, string message)
		{
			Send(pair.Item1.gameObject, message, new Collision { contacts = new[] { new ContactPoint { thisCollider = pair.Item1, otherCollider = pair.Item2 } } });
			Send(pair.Item2.gameObject, message, new Collision { contacts = new[] { new ContactPoint { thisCollider = pair.Item2, otherCollider = pair.Item1 } } });
		}

		static Transform Top(Component box)
		{
			var top = box.transform;
			while (top.parent != null) top = top.parent;
			return top;
		}
	}
}
