// Plain stand-in of the Unity engine (the host): the members called, and the player loop. It plays, draws and simulates nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	public string name;
	bool dead;
	// As in Unity, a destroyed object equals null.
	public static bool operator ==(Object a, Object b) => a is null || a.dead ? b is null || b.dead : (object)a == b;
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static implicit operator bool(Object o) => o != null;
	/// <summary>
	/// Instantiate here gives an empty GameObject named with "(Clone)"; Unity copies the original
	/// with its components.
	/// </summary>
	public static Object Instantiate(Object o) => new GameObject(o.name + "(Clone)");
	/// <summary>
	/// Inactive objects are searched too here; Unity's FindObjectOfType skips them.
	/// </summary>
	public static Object FindObjectOfType(Type t) => PlayerLoop.scene.SelectMany(g => g.components).FirstOrDefault(t.IsInstanceOfType);
	public static void Destroy(Object o)
	{
		// Destruction takes effect at once here, while Unity defers it to the end of the frame.
		o.dead = true;
		if (o is Component c) c.gameObject.components.Remove(c);
		if (o is GameObject g) { PlayerLoop.scene.Remove(g); g.components.ForEach(k => k.dead = true); }
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	public bool activeSelf = true;
	internal List<Component> components = new();
	public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); PlayerLoop.scene.Add(this); }
	public static GameObject Find(string name) => PlayerLoop.scene.Find(g => g.name == name);
	/// <summary>
	/// Only the flag changes: no OnEnable or OnDisable is sent, as Unity would send.
	/// </summary>
	public void SetActive(bool value) => activeSelf = value;
	public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	public T AddComponent<T>() where T : Component, new()
	{
		var c = new T { gameObject = this };
		components.Add(c);
		c.Send("Awake");
		return c;
	}
	/// <summary>
	/// A method that no component has is ignored here; Unity logs an error by default.
	/// </summary>
	public void SendMessage(string method, object value) => components.ToList().ForEach(c => c.Send(method, value));
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
	internal void Send(string method, params object[] args) =>
		GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class MonoBehaviour : Component {
	internal bool started;
	public void StartCoroutine(IEnumerator routine) { if (routine.MoveNext()) PlayerLoop.routines.Add((this, routine)); }
}

public class WaitForSeconds(float seconds) { public float seconds = seconds; }

// The host's part: an empty scene, and one frame of the player loop.
public static class PlayerLoop {
	public static List<GameObject> scene = new();
	internal static List<(MonoBehaviour, IEnumerator)> routines = new();
	public static void Clear()
	{
		scene.ToList().ForEach(Object.Destroy);
		routines.Clear();
		Time.timeScale = 1;
	}
	public static void Step(float frame)
	{
		Time.unscaledDeltaTime = frame;
		Time.deltaTime = frame * Time.timeScale;
		// FixedUpdate runs once per step here even when timeScale is 0, unlike Unity, which ties
		// it to a fixed timestep of scaled time.
		foreach (var method in new[] { "FixedUpdate", "Update" })
			foreach (var b in scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
			{
				if (!b) continue;
				if (!b.started) { b.started = true; b.Send("Start"); }
				b.Send(method);
			}
		foreach (var r in routines.ToList())
			if (!r.Item1 || !(r.Item2.Current is WaitForSeconds w && (w.seconds -= Time.deltaTime) > 0) && !r.Item2.MoveNext())
				routines.Remove(r);
	}
}

public class Transform : Component { public Vector3 position, localPosition, localScale = new(1, 1, 1), forward = Vector3.forward; public Transform parent; }

public enum ForceMode { VelocityChange }
public class Rigidbody : Component {
	public Vector3 velocity, angularVelocity;
	public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force;
	public void AddTorque(float x, float y, float z, ForceMode mode) => angularVelocity = angularVelocity + new Vector3(x, y, z);
}
public class Collider : Component { }
public class Collision { public GameObject gameObject; }

public class AudioClip : Object { }
public static class AudioListener { public static float volume = 1; }
public class AudioSource : Component {
	public static string lastOneShot;
	public AudioClip clip;
	public bool isPlaying, mute, playOnAwake = true;
	public float pitch = 1, volume = 1;
	public void Play() => isPlaying = true;
	public void Stop() => isPlaying = false;
	public void PlayOneShot(AudioClip clip, float volumeScale) => lastOneShot = clip.name + " at " + volume * volumeScale;
}

public class ParticleEmitter : Component { public bool emit; public float minEmission, maxEmission; public Vector3 localVelocity; }
public class Material : Object {
	public Vector2 offset;
	public void SetTextureOffset(string property, Vector2 value) => offset = value;
}

public static class Resources {
	// A blank object, outside the scene, for each placeholder.
	public static Object Load(string path)
	{
		if (!System.IO.File.Exists(AppContext.BaseDirectory + "src/Resources/" + path + ".prefab")) return null;
		var prefab = new GameObject(path);
		PlayerLoop.scene.Remove(prefab);
		return prefab;
	}
}

public static class Time { public static float deltaTime, unscaledDeltaTime, timeScale = 1; }
public static class Mathf { public static float Abs(float f) => Math.Abs(f); }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public struct Vector3(float x, float y, float z) {
	public float x = x, y = y, z = z;
	public static Vector3 forward => new Vector3(0, 0, 1);
	public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
	public static Vector3 operator -(Vector3 v) => v * -1;
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
}
public struct Vector2(float x, float y) { public float x = x, y = y; }
public struct Color(float r, float g, float b, float a) { public float r = r, g = g, b = b, a = a; }

public class RequireComponent(Type type) : Attribute;
public class AddComponentMenu(string menuName) : Attribute;
