// Stand-in for the rest of UnityEngine that the scripts call: input set by the host for each
// frame, time, screen, application, an orthographic camera with box-collider raycasts,
// PlayerPrefs kept in a file, Resources registered by the host, sound that prints a line,
// and meshes, renderers, animations and gizmos that hold their data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved }
	public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// The host sets the public fields for each frame; the Down and Up calls compare them with the
	/// frame before.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition, acceleration;
		public static bool[] mouseButtons;
		public static HashSet<KeyCode> keys;
		public static Dictionary<string, float> axes;
		public static Touch[] touches;
		static bool[] lastButtons;
		static HashSet<KeyCode> lastKeys;

		public static int touchCount => touches.Length;
		public static bool GetMouseButton(int button) => mouseButtons[button];
		public static bool GetMouseButtonDown(int button) => mouseButtons[button] && !lastButtons[button];
		// "Fire1" is mouse button 0.
		public static bool GetButtonDown(string buttonName) => GetMouseButtonDown(0);
		/// <summary>
		/// Any button name reads mouse button 0; Unity throws for a button name that is not in the
		/// input settings.
		/// </summary>
		public static bool GetButtonUp(string buttonName) => !mouseButtons[0] && lastButtons[0];
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
		/// <summary>
		/// An axis that was never set gives 0; Unity throws for an axis name that is not in the
		/// input settings.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

		internal static void EndFrame()
		{
			lastButtons = (bool[])mouseButtons.Clone();
			lastKeys = new HashSet<KeyCode>(keys);
		}

		internal static void Reset()
		{
			mousePosition = acceleration = Vector3.zero;
			mouseButtons = new bool[3];
			keys = new HashSet<KeyCode>();
			axes = new Dictionary<string, float>();
			touches = new Touch[0];
			EndFrame();
		}
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		public static string loadedLevelName;

		public static void LoadLevel(int index) { Engine.levelToLoad = index; }
		/// <summary>
		/// An unknown name gives index -1, and loading it at the end of the frame throws; Unity
		/// logs an error instead.
		/// </summary>
		public static void LoadLevel(string name) { Engine.levelToLoad = Array.FindIndex(Engine.scenes, s => s.name == name); }

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}

	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";

		/// <summary>
		/// Prefs are kept in a text file in the working directory, read on each call and rewritten
		/// on each SetInt, so values outlast a run.
		/// </summary>
		static Dictionary<string, int> Read() => File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Resources
	{
		public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) => assets.GetValueOrDefault(path);
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public static class Physics
	{
		/// <summary>
		/// Finds the nearest box collider of an active object on the ray within the distance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			// Boxes ignore the object's rotation, and a box holding the ray origin is hit at
			// distance 0. Unity turns boxes with their object and misses colliders that the ray
			// starts inside.
			hit = new RaycastHit { distance = distance };
			foreach (GameObject o in Engine.objects.Where(o => o.active))
			{
				BoxCollider box = o.GetComponent<BoxCollider>();
				if (box == null)
					continue;
				Vector3 center = o.transform.position + box.center;
				float near = 0, far = hit.distance;
				for (int i = 0; i < 3; i++)
				{
					float half = Math.Abs(box.size[i] * o.transform.localScale[i]) / 2, gap = center[i] - ray.origin[i], d = ray.direction[i];
					if (Math.Abs(d) < 1e-6f)
					{
						if (Math.Abs(gap) > half)
							far = -1;
						continue;
					}
					near = Math.Max(near, Math.Min((gap - half) / d, (gap + half) / d));
					far = Math.Min(far, Math.Max((gap - half) / d, (gap + half) / d));
				}
				if (near <= far && (hit.collider == null || near < hit.distance))
					hit = new RaycastHit { collider = box, distance = near };
			}
			return hit.collider != null;
		}
	}

	/// <summary>
	/// An orthographic camera looking along its forward axis; screen pixels span orthographicSize
	/// above and below its centre.
	/// </summary>
	public class Camera : Component
	{
		public bool orthographic;
		public float orthographicSize = 5;

		public static Camera main => Engine.objects.Where(o => o.active && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		/// <summary>
		/// The projection is always orthographic, whatever the orthographic flag says, while Unity
		/// uses perspective when the flag is false.
		/// </summary>
		float halfWidth => orthographicSize * Screen.width / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * orthographicSize, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / halfWidth + 1) / 2 * Screen.width, (local.y / orthographicSize + 1) / 2 * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.rotation * Vector3.forward);
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("sound: " + gameObject.name + " plays " + clip?.name);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Animation : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices, normals;
		public Vector2[] uv;
		public Vector4[] tangents;
		public int[] triangles;
		public int vertexCount => vertices.Length;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class MeshRenderer : Component
	{
		public readonly Material material = new Material();
	}
}
