// Stand-in for the Unity engine's objects, scripts and player loop: Awake, Start, Update, Invoke,
// tweens and LateUpdate in Unity's order, and scene loads at the end of a frame. Nothing is
// rendered. Engine is the host's side: the scenes in build order and the frames it runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// This makes an empty object named after the original with "(Clone)" added, at the given
		/// place. Unity copies the original's components and children and returns the same type;
		/// here nothing is copied and the result is always a GameObject.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Only a GameObject can be kept here, and a component passed in throws on the cast. Unity
		/// accepts a component and keeps its object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			Engine.kept.Add((GameObject)target);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Camera camera => GetComponent<Camera>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((Time.time + time, this, methodName));
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Transform : Component
	{
		/// <summary>
		/// Position is a world position held on its own, so setting a parent or moving one does not
		/// move the child, unlike Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		public Transform parent;

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles); }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(rotation) * (point - position);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}
	}

	public class GameObject : Object
	{
		public bool active = true;
		public string tag = "Untagged";
		public readonly Transform transform;
		/// <summary>
		/// The Transform is not in this list, so GetComponent&lt;Transform&gt;() gives null, unlike
		/// Unity.
		/// </summary>
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.type) == null)
					AddComponent(required.type);
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour script)
				Engine.Added(script);
			return component;
		}

		Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public void SendMessage(string methodName)
		{
			foreach (Component component in components.ToList())
				Engine.Call(component, methodName);
		}

		/// <summary>
		/// Finds an active object by name; "Board/Brick0" means Brick0 under Board.
		/// </summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			return Engine.objects.FirstOrDefault(o => o.active && Under(o.transform, path, path.Length - 1));
		}

		static bool Under(Transform t, string[] path, int i) => t != null && t.gameObject.name == path[i] && (i == 0 || Under(t.parent, path, i - 1));
	}

	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static (string name, Action build)[] scenes;
		public static bool quit;
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static readonly List<(float time, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
		internal static readonly List<(GameObject target, Func<bool> step)> tweens = new List<(GameObject, Func<bool>)>();
		internal static int? levelToLoad;
		static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static bool loading;

		/// <summary>
		/// Starts a fresh run at build index 0 of the given scenes, as the player does.
		/// </summary>
		public static void Start(params (string name, Action build)[] buildOrder)
		{
			objects.Clear();
			kept.Clear();
			scripts.Clear();
			started.Clear();
			invokes.Clear();
			tweens.Clear();
			scenes = buildOrder;
			quit = false;
			Time.time = Time.deltaTime = 0;
			AudioListener.volume = 1;
			Application.platform = RuntimePlatform.WindowsPlayer;
			Input.Reset();
			Load(0);
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour script in Live())
			{
				if (started.Add(script))
					Call(script, "Start");
			}
			foreach (MonoBehaviour script in Live())
				Call(script, "Update");
			foreach (var due in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
			{
				invokes.Remove(due);
				Call(due.target, due.method);
			}
			tweens.RemoveAll(t => !t.step());
			foreach (MonoBehaviour script in Live())
				Call(script, "LateUpdate");
			Input.EndFrame();
			if (levelToLoad != null)
				Load(levelToLoad.Value);
		}

		static List<MonoBehaviour> Live() => scripts.Where(s => s.enabled && s.gameObject.active).ToList();

		static void Load(int index)
		{
			levelToLoad = null;
			objects.RemoveAll(o => !kept.Contains(o));
			scripts.RemoveAll(s => !kept.Contains(s.gameObject));
			invokes.RemoveAll(i => !kept.Contains(i.target.gameObject));
			tweens.RemoveAll(t => !kept.Contains(t.target));
			Application.loadedLevelName = scenes[index].name;
			Console.WriteLine("scene loaded: " + scenes[index].name);
			int first = scripts.Count;
			loading = true;
			scenes[index].build();
			loading = false;
			foreach (MonoBehaviour script in scripts.Skip(first).ToList())
				Call(script, "Awake");
		}

		internal static void Added(MonoBehaviour script)
		{
			scripts.Add(script);
			if (!loading)
				Call(script, "Awake");
		}

		internal static void Call(object target, string method)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
