/*
 * A stand-in for the Unity engine (not Unity's code): objects, components and the player loop, with
 * only the members that the game's scripts call. The scene is the list PlayerLoop.objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

		public static void DestroyImmediate(Object obj)
		{
			GameObject go = (GameObject)obj;
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			PlayerLoop.objects.Remove(go);
		}

		// No scene is ever unloaded, so there is nothing to keep.
		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public bool active => activeSelf;
		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this, name = name };
			PlayerLoop.objects.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type t in required.types.Where(t => !components.Any(t.IsInstanceOfType)))
				{
					AddComponent(t);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			PlayerLoop.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public static GameObject FindWithTag(string tag) => PlayerLoop.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Waits take no time, so the coroutine runs to its end at once.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext())
			{
			}
			return new Coroutine();
		}
	}

	public class ScriptableObject : Object
	{
	}

	public sealed class Coroutine
	{
	}

	public sealed class WaitForSeconds
	{
		public WaitForSeconds(float seconds)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type[] types;
		public RequireComponent(params Type[] types) => this.types = types;
	}

	/// <summary>
	/// The engine's frame: Start once, then Update, then OnGUI on each enabled behaviour of each
	/// active object; then the input of that frame is cleared.
	/// </summary>
	public static class PlayerLoop
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Frame()
		{
			List<Behaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Behaviour>()).Where(b => b.enabled).ToList();
			foreach (string method in new[] { "Start", "Update", "OnGUI" })
			{
				foreach (Behaviour behaviour in live.Where(b => b && (method != "Start" || started.Add(b))))
				{
					Call(behaviour, method);
				}
			}
			Input.Clear();
		}

		internal static void Call(Component target, string method)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo m))
			{
				methods[(type, method)] = m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			}
			m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
