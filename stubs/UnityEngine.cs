// Stand-in for the Unity engine's UnityEngine module: only the members that the game's scripts call.
// Nothing is rendered and no scene is loaded; the host builds the objects. Messages (Awake, OnEnable,
// OnDisable, Start, Update, ...) are called by name through reflection, as the engine does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>The newest active object that has a T.</summary>
		public static T FindObjectOfType<T>()
		{
			// Unity makes no promise about which matching object it returns.
			GameObject found = GameObject.s_All.LastOrDefault(go => go.activeInHierarchy && go.GetComponent<T>() != null);
			return found == null ? default(T) : found.GetComponent<T>();
		}
	}

	public class Component : Object
	{
		internal bool m_bAwoken;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.m_Components.OfType<T>().ToArray(); }
		/// <summary>No hierarchy here: the object itself.</summary>
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponent<T>(); }
	}

	/// <summary>
	/// Setting enabled here sends no OnEnable or OnDisable, unlike Unity, which sends them on an
	/// active object.
	/// </summary>
	public class Behaviour : Component { public bool enabled { get; set; } = true; }
	public class MonoBehaviour : Behaviour { }
	public class Transform : Component { public Vector3 localScale = new Vector3(1, 1, 1); }

	public class GameObject : Object
	{
		internal static readonly List<GameObject> s_All = new List<GameObject>();
		internal readonly List<Component> m_Components = new List<Component>();
		public bool activeInHierarchy { get; private set; } = true;
		public Transform transform { get { return GetComponent<Transform>(); } }

		public GameObject(string name)
		{
			this.name = name;
			s_All.Add(this);
			AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds the required components first; on an active object calls Awake then OnEnable.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
				if (!m_Components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			component.name = name;
			m_Components.Add(component);
			if (activeInHierarchy) Wake(component);
			return component;
		}

		public T GetComponent<T>() { return m_Components.OfType<T>().FirstOrDefault(); }

		public void SetActive(bool value)
		{
			if (value == activeInHierarchy) return;
			activeInHierarchy = value;
			foreach (Component component in m_Components.ToArray())
				if (value) Wake(component); else Send(component, "OnDisable", null);
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in m_Components.ToArray()) Send(component, methodName, value);
		}

		static void Wake(Component component)
		{
			if (!component.m_bAwoken)
			{
				component.m_bAwoken = true;
				Send(component, "Awake", null);
			}
			if (!(component is Behaviour behaviour) || behaviour.enabled) Send(component, "OnEnable", null);
		}

		static void Send(Component component, string methodName, object value)
		{
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public class Texture : Object { }

	public class Animator : Behaviour
	{
		/// <summary>The triggers set and not reset, kept so that a run can read them.</summary>
		public readonly HashSet<string> triggers = new HashSet<string>();
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
	}

	/// <summary>
	/// Set by the host; in Unity, deltaTime is read-only and measured each frame.
	/// </summary>
	public static class Time { public static float deltaTime; }

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android }

	public static class Application
	{
		/// <summary>
		/// Settable here; in Unity, platform, identifier and the two paths are read-only and come
		/// from the running build.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string identifier = "", persistentDataPath = "", streamingAssetsPath = "";
		public static string lastOpenedURL;

		public static void OpenURL(string url)
		{
			// Only records and logs the address, unlike Unity, which opens it.
			lastOpenedURL = url;
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true }); }
	}

	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}
