// A stand-in for the Unity engine, not the engine: what the scripts call, and a plain scene that runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {

public class Object {
	public string name;
	internal bool destroyed;
	
	// A destroyed object equals null.
	static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
	public static bool operator ==(Object a, Object b) { return Gone(a) ? Gone(b) : ReferenceEquals(a, b); }
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	internal Object Copy() { return (Object)MemberwiseClone(); }
	
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		Component c = original as Component;
		GameObject g = original as GameObject ?? c.gameObject;
		GameObject copy = g.Clone(null, position + g.transform.position * -1);
		copy.name = g.name + "(Clone)";
		copy.transform.rotation = rotation;
		Scene.Log("spawn " + copy.name + " at " + position);
		return c != null ? copy.components[g.components.IndexOf(c)] : copy;
	}
	
	/// <summary>
	/// Destruction takes effect at once in this stub, while Unity delays it until after the current
	/// Update loop.
	/// </summary>
	public static void Destroy(Object o) {
		if (o is GameObject g) {
			Scene.Log("destroy " + g.name);
			g.Kill();
		} else {
			o.destroyed = true;
			((Component)o).gameObject.components.Remove((Component)o);
		}
	}
}

public class GameObject : Object {
	public List<Component> components = new List<Component>();
	public Transform transform;
	
	// A prefab stays out of the scene.
	public GameObject(string name, bool prefab = false) {
		this.name = name;
		transform = AddComponent<Transform>();
		if (!prefab) Scene.live.Add(this);
	}
	
	public T AddComponent<T>() where T : Component, new() { return (T)Add(typeof(T)); }
	
	Component Add(Type type) {
		Component c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
			if (!components.Exists(r.type.IsInstanceOfType)) Add(r.type);
		}
		return c;
	}
	
	public T GetComponent<T>() where T : Component { return (T)components.Find(c => c is T); }
	
	public T GetComponentInChildren<T>() where T : Component {
		T found = GetComponent<T>();
		foreach (Transform child in transform.children) found = found ?? child.gameObject.GetComponentInChildren<T>();
		return found;
	}
	
	/// <summary>
	/// Only an exact name matches here, while Unity also reads a name with slashes as a path
	/// through the hierarchy.
	/// </summary>
	public static GameObject Find(string name) { return Scene.live.Find(g => g.name == name); }
	
	internal GameObject Clone(Transform parent, Vector3 shift) {
		GameObject g = (GameObject)Copy();
		g.components = components.ConvertAll(c => (Component)c.Copy());
		foreach (Component c in g.components) c.gameObject = g;
		g.transform = (Transform)g.components[0];
		g.transform.children = new List<Transform>();
		g.transform.position += shift;
		if (parent != null) g.transform.parent = parent;
		Scene.live.Add(g);
		foreach (Transform child in transform.children) child.gameObject.Clone(g.transform, shift);
		return g;
	}
	
	internal void Kill() {
		destroyed = true;
		Scene.live.Remove(this);
		foreach (Component c in components) c.destroyed = true;
		foreach (Transform child in transform.children) child.gameObject.Kill();
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;
	public void StartCoroutine(IEnumerator routine) { Scene.Resume(routine); }
}

public class Transform : Component {
	public Vector3 position;
	public Quaternion rotation = Quaternion.identity;
	public Vector3 localScale = new Vector3(1, 1, 1);
	internal List<Transform> children = new List<Transform>();
	Transform parentTransform;
	
	public Transform parent {
		get { return parentTransform; }
		// Unlike Unity, this setter never removes the transform from an earlier parent's children,
		// and a null value throws instead of detaching.
		set { parentTransform = value; value.children.Add(this); }
	}
	public Transform root { get { return parent == null ? this : parent.root; } }
	public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
	public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }
}

public class Rigidbody : Component {
	public Vector3 velocity;
}

public class FixedJoint : Component {
	public Rigidbody connectedBody;
}

public class AudioSource : Behaviour {
	public float pitch = 1;
	public void Play() { Scene.Log(gameObject.name + " plays at pitch " + pitch.ToString("0.##")); }
}

public class Collision {
	public Vector3 relativeVelocity;
	public Rigidbody rigidbody;
}

public class RequireComponent : Attribute {
	public Type type;
	public RequireComponent(Type type) { this.type = type; }
}

public class WaitForSeconds {
	public float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	internal N.Vector3 Numerics { get { return new N.Vector3(x, y, z); } }
	public override string ToString() { return $"({x:0.##}, {y:0.##}, {z:0.##})"; }
}

public struct Quaternion {
	const float Degree = MathF.PI / 180;
	N.Quaternion q;
	Quaternion(N.Quaternion q) { this.q = q; }
	public static readonly Quaternion identity = new Quaternion(N.Quaternion.Identity);
	public static Quaternion AngleAxis(float angle, Vector3 axis) { return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.Numerics), angle * Degree)); }
	// Degrees about z, then x, then y.
	public static Quaternion Euler(float x, float y, float z) { return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Degree, x * Degree, z * Degree)); }
	public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
	public static Vector3 operator *(Quaternion a, Vector3 v) { N.Vector3 r = N.Vector3.Transform(v.Numerics, a.q); return new Vector3(r.X, r.Y, r.Z); }
	public override string ToString() { return $"({q.X:0.##}, {q.Y:0.##}, {q.Z:0.##}, {q.W:0.##})"; }
}

public static class Mathf {
	public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
	public static float Round(float f) { return (float)Math.Round(f); }
}

public static class Random {
	static System.Random random = new System.Random();
	public static int Range(int min, int max) { return random.Next(min, max); }
	/// <summary>
	/// The result is always below max here, while Unity's float Range can also return max.
	/// </summary>
	public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
}

public enum KeyCode { A, Space, Mouse0 }

public static class Input {
	internal static KeyCode[] pressed;
	public static bool GetKeyDown(KeyCode key) { return Array.IndexOf(pressed, key) >= 0; }
	public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
}

public static class Time {
	public static float time { get; internal set; }
}

public static class Application {
	internal static int levelToLoad = -1;
	// Carried out at the end of the frame.
	public static void LoadLevel(int index) { levelToLoad = index; }
}

// The engine's part.
public static class Scene {
	public static List<GameObject> live = new List<GameObject>();
	// The builder of each level, set by the host.
	public static Action[] levels;
	/// <summary>
	/// Coroutines here outlive the behaviour that started them, while Unity stops them when that
	/// behaviour's object is destroyed.
	/// </summary>
	static Dictionary<IEnumerator, float> coroutines = new Dictionary<IEnumerator, float>();
	
	internal static void Log(string line) { Console.WriteLine(Time.time.ToString("0.00") + " " + line); }
	
	public static void Load(int level) {
		Log("load level " + level);
		Application.levelToLoad = -1;
		foreach (GameObject g in live.ToArray()) g.Kill();
		coroutines.Clear();
		levels[level]();
	}
	
	public static void Step(float length, params KeyCode[] keys) {
		Input.pressed = keys;
		Time.time += length;
		// Bodies here only fall under gravity and never collide, while Unity's physics finds
		// contacts itself; here contacts come only from Hit.
		foreach (Rigidbody r in All(c => c is Rigidbody && c.GetComponent<FixedJoint>() == null)) {
			r.velocity += new Vector3(0, -9.81f, 0) * length;
			r.transform.position += r.velocity * length;
		}
		foreach (MonoBehaviour b in All(c => c is MonoBehaviour)) {
			if (!b.started) Send(b, "Start");
			b.started = true;
			// Update is sent here even when a behaviour's enabled is false, unlike Unity, which
			// skips disabled behaviours.
			Send(b, "Update");
		}
		foreach (IEnumerator routine in new List<IEnumerator>(coroutines.Keys)) {
			if (Time.time >= coroutines[routine]) Resume(routine);
		}
		if (Application.levelToLoad >= 0) Load(Application.levelToLoad);
	}
	
	// The host says what meets; other is null for the static world.
	public static void Hit(GameObject one, float speed, GameObject other, bool both = true) {
		Collision c = new Collision { relativeVelocity = new Vector3(0, speed, 0), rigidbody = other?.GetComponent<Rigidbody>() };
		foreach (MonoBehaviour b in one.components.FindAll(m => m is MonoBehaviour)) Send(b, "OnCollisionEnter", c);
		if (both && other != null) Hit(other, speed, one, false);
	}
	
	static List<Component> All(Predicate<Component> match) {
		List<Component> found = new List<Component>();
		foreach (GameObject g in live) found.AddRange(g.components.FindAll(match));
		return found;
	}
	
	// By name: the scripts' methods are private. An exception is printed, and play goes on.
	static void Send(MonoBehaviour b, string message, params object[] args) {
		MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null || b.destroyed) return;
		try {
			m.Invoke(b, args);
		} catch (TargetInvocationException e) {
			Log(e.InnerException.Message);
		}
	}
	
	internal static void Resume(IEnumerator routine) {
		coroutines.Remove(routine);
		if (routine.MoveNext()) coroutines[routine] = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
	}
}

}

namespace UnityEngine.UI {

// A named blank placeholder: there is no art.
public class Sprite : Object {
	public Sprite(string name) { this.name = name; }
}

public class Image : Behaviour {
	public Sprite sprite;
}

public class Text : Behaviour {
	public string text;
}

}
