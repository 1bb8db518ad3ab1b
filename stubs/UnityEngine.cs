// Stand-in for the Unity engine: the members the scripts call. Engine.RunFrame plays one frame as the
// engine's player loop does. Sounds, animations and GUI labels keep what they were last given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum KeyCode { F }
public enum PlayMode { StopSameLayer, StopAll }
public enum SendMessageOptions { DontRequireReceiver }

public class Object
{
	public virtual string name { get; set; }

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		// Makes a bare, always active object with only a Transform; Unity copies the original's
		// components and children and keeps it inactive if the original is.
		var clone = new GameObject(original.name + "(Clone)");
		(clone.transform.position, clone.transform.rotation) = (position, rotation);
		return clone;
	}
}

public class GameObject : Object
{
	internal static readonly List<GameObject> scene = new();
	internal readonly List<Component> components = new();
	public string tag;
	public bool activeSelf { get; private set; } = true;
	public Transform transform { get; }

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		scene.Add(this);
	}

	public static GameObject Find(string name) => scene.FirstOrDefault(g => g.activeSelf && g.name == name);
	public void SetActive(bool value) => activeSelf = value;
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	public T AddComponent<T>() where T : Component, new()
	{
		var component = new T { gameObject = this };
		components.Add(component);
		return component;
	}
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public string tag => gameObject.tag;
	public AudioSource audio => GetComponent<AudioSource>();
	public Animation animation => GetComponent<Animation>();
	public Camera camera => GetComponent<Camera>();
	public T GetComponent<T>() => gameObject.GetComponent<T>();

	public void SendMessage(string methodName, object value, SendMessageOptions options) =>
		gameObject.components.ForEach(c => c.Call(methodName, value));

	// Calls a method found by name, private ones too, as the engine does for its messages.
	internal void Call(string methodName, object value = null)
	{
		var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method != null)
			method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
	}
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour
{
	internal bool started;

	// Runs the routine at once up to its first yield, then on from each due wait.
	public void StartCoroutine(IEnumerator routine)
	{
		// A yield of null becomes a zero-second wait, which can fall due later in the same frame;
		// Unity resumes such a routine on the next frame.
		if (routine.MoveNext())
			Engine.After((routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
	}

	public void Invoke(string methodName, float time) => Engine.After(time, () => Call(methodName));
	public static void print(object message) => Debug.Log(message);
}

public static class Engine
{
	static readonly List<(float at, Action run)> timers = new();
	static float fixedTime;

	internal static void After(float seconds, Action run) => timers.Add((Time.time + seconds, run));

	// Time scale, statics and PlayerPrefs outlive a new level.
	public static void Reset()
	{
		GameObject.scene.Clear();
		timers.Clear();
		Time.time = fixedTime = 0;
	}

	// Fixed steps of 0.02 s of play time run before Update: none, one or more a frame.
	public static void RunFrame(float dt)
	{
		Time.deltaTime = dt * Time.timeScale;
		Time.time += Time.deltaTime;
		var live = GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components)
			.OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
		foreach (var b in live.Where(b => !b.started))
		{
			b.started = true;
			b.Call("Start");
		}
		for (; fixedTime + 0.02f <= Time.time; fixedTime += 0.02f)
			live.ForEach(b => b.Call("FixedUpdate"));
		live.ForEach(b => b.Call("Update"));
		var due = timers.FindAll(t => t.at <= Time.time);
		timers.RemoveAll(t => t.at <= Time.time);
		due.ForEach(t => t.run());
		// OnGUI runs once a frame here; Unity calls it once per GUI event, so at least twice a
		// frame.
		live.ForEach(b => b.Call("OnGUI"));
		Input.Clear();
	}
}

public class Transform : Component
{
	public Vector3 position;
	public Quaternion rotation = Quaternion.identity;
	public Vector3 forward => rotation * Vector3.forward;
	public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
}

public struct Vector3(float x, float y, float z)
{
	public float x = x, y = y, z = z;
	public static Vector3 forward => new Vector3(0, 0, 1);
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 right => new Vector3(1, 0, 0);
	public Vector3 normalized => this * (1 / (float)Math.Sqrt(Dot(this, this)));
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion
{
	public float x, y, z, w;
	public static Quaternion identity => new Quaternion { w = 1 };

	public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
	{
		Vector3 a = fromDirection.normalized, b = toDirection.normalized;
		var axis = Vector3.Cross(a, b);
		float w = 1 + Vector3.Dot(a, b);
		if (w < 1e-6f) // opposite directions: half a turn about an axis at right angles to a
			(axis, w) = (Vector3.Cross(a, Math.Abs(a.x) < 0.9f ? Vector3.right : Vector3.up), 0);
		float n = (float)Math.Sqrt(Vector3.Dot(axis, axis) + w * w);
		return new Quaternion { x = axis.x / n, y = axis.y / n, z = axis.z / n, w = w / n };
	}

	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		var u = new Vector3(q.x, q.y, q.z);
		var t = Vector3.Cross(u, v) * 2;
		return v + t * q.w + Vector3.Cross(u, t);
	}
}

public struct Ray(Vector3 origin, Vector3 direction)
{
	public Vector3 origin = origin, direction = direction.normalized;
}

public struct RaycastHit
{
	public Vector3 point, normal;
	public Collider collider;
	public Transform transform => collider?.transform;
}

// A sphere of radius around its object's position.
public class Collider : Component { public float radius = 0.5f; }

public static class Physics
{
	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
	{
		hitInfo = default;
		float nearest = maxDistance;
		foreach (var collider in GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<Collider>()))
		{
			var toCentre = collider.transform.position - ray.origin;
			float along = Vector3.Dot(toCentre, ray.direction);
			float across = Vector3.Dot(toCentre, toCentre) - along * along;
			float r2 = collider.radius * collider.radius;
			if (across > r2)
				continue;
			float half = (float)Math.Sqrt(r2 - across);
			// From inside a sphere the far side counts as the hit; Unity's raycast does not detect
			// a collider its origin is inside.
			float distance = along - half >= 0 ? along - half : along + half;
			if (distance < 0 || distance > nearest)
				continue;
			nearest = distance;
			hitInfo.point = ray.origin + ray.direction * distance;
			hitInfo.normal = (hitInfo.point - collider.transform.position).normalized;
			hitInfo.collider = collider;
		}
		return hitInfo.collider != null;
	}

	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
		Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
}

public static class Input
{
	static readonly HashSet<string> down = new();
	public static int touchCount;

	// Holds "Fire1", a key such as "F" or "mouse1" down for the coming frame.
	public static void Press(string what) => down.Add(what);
	internal static void Clear() => down.Clear();
	public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
	public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
	public static bool GetMouseButtonDown(int button) => down.Contains("mouse" + button);
}

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);
	/// <summary>
	/// Draws nothing; Unity draws the line in the editor's Scene view.
	/// </summary>
	public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

public struct Color { public static Color green => default; }

public static class Random
{
	static readonly System.Random random = new();
	public static int Range(int min, int max) => random.Next(min, max);
}

public class AudioClip : Object { }
public class Texture2D : Object { }

public class AudioSource : Behaviour
{
	public AudioClip lastClip;
	/// <summary>
	/// Only records the clip: no sound plays and the volume is ignored, unlike Unity.
	/// </summary>
	public void PlayOneShot(AudioClip clip, float volumeScale = 1) => lastClip = clip;
}

public class Animation : Behaviour
{
	public string lastPlayed;
	public PlayMode lastMode;

	/// <summary>
	/// Only records the name and mode; nothing is animated, unlike Unity.
	/// </summary>
	public void Play(string animation, PlayMode mode = PlayMode.StopSameLayer) => (lastPlayed, lastMode) = (animation, mode);
}

public class Camera : Behaviour { public float fieldOfView = 60; }

public class WaitForSeconds(float seconds) { public readonly float seconds = seconds; }

public static class Mathf { public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1); }

public static class Time { public static float time, deltaTime, timeScale = 1; }

public struct Rect(float x, float y, float width, float height)
{
	public float x = x, y = y, width = width, height = height;
}

public static class GUI
{
	public static Rect lastRect;
	public static Texture2D lastImage;

	public static void Label(Rect position, Texture2D image) => (lastRect, lastImage) = (position, image);
}

/// <summary>
/// A fixed 1920 by 1080, where Unity reports the real screen or window size.
/// </summary>
public static class Screen { public static int width = 1920, height = 1080; }

public static class PlayerPrefs
{
	/// <summary>
	/// Kept in memory only; Unity's PlayerPrefs are saved between runs.
	/// </summary>
	static readonly Dictionary<string, int> values = new();
	public static void SetInt(string key, int value) => values[key] = value;
	public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;
	public static void DeleteAll() => values.Clear();
}

public static class Application { public static string loadedLevelName; }
