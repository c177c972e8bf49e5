// Stand-in for the Unity engine (UnityEngine): objects, components, behaviours and transforms, only
// what the game's scripts and the Player call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Only null is false in this stub, while Unity also treats a destroyed object as false.
		/// </summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }

		/// <summary>The components of this type on active objects.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			// The Transform is not added to components, so GetComponent<Transform>() gives null,
			// unlike Unity.
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>
		/// Only the flag changes: no OnEnable, OnDisable or Awake is sent, all of which Unity
		/// sends.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>As in the engine, resources can't be loaded in a constructor, what it throws is printed and the component stays; an active object's behaviour gets Awake at once.</summary>
		public Component AddComponent(Type type)
		{
			var component = (Component)RuntimeHelpers.GetUninitializedObject(type);
			Engine.constructing = true;
			try { type.GetConstructor(Type.EmptyTypes).Invoke(component, null); }
			catch (TargetInvocationException e) { Engine.Report(e.InnerException, component, "constructor"); }
			finally { Engine.constructing = false; }
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour && activeInHierarchy) Engine.Call((MonoBehaviour)component, "Awake", null);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public void SendMessage(string methodName, object value = null)
		{
			if (!Engine.Send(this, methodName, value)) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) { Debug.Log(message); }
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Position is the parent's position plus the local one; rotation is kept as Euler angles only.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// The local position is kept, so the world position moves, while Unity's parent
				// setter keeps the world position instead.
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { localEulerAngles += new Vector3(xAngle, yAngle, zAngle); }
		/// <summary>
		/// Returns the direction unchanged, while Unity rotates it by the transform's rotation.
		/// </summary>
		public Vector3 TransformDirection(Vector3 direction) { return direction; }
	}
}
