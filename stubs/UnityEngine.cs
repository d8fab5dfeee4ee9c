// A plain stand-in for the Unity engine: the members that src/ calls, and Scene for the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => FormattableString.Invariant($"({x:F3}, {y:F3}, {z:F3})");
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1 };
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0, 1);
		public static Color black => new Color(0, 0, 0, 1);
		public static Color Lerp(Color a, Color b, float t) {
			t = Math.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public static Color operator -(Color a, Color b) => new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a);
		public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
	}

	public struct Rect { public Rect(float x, float y, float width, float height) { } }

	public enum Space { World, Self }

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
		public static float PingPong(float t, float length) => length - Math.Abs(t % (2 * length) - length);
	}

	public class Object {
		public string name;

		// Public fields are copied, private state starts fresh, materials are the clone's own.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			foreach (Component part in source.components) {
				Component copy = part is Transform ? clone.transform : clone.Add((Component)Activator.CreateInstance(part.GetType()));
				foreach (FieldInfo field in part.GetType().GetFields()) {
					object value = field.GetValue(part);
					field.SetValue(copy, value is Material material ? new Material(material) : value);
				}
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Scene.objects.Add(clone);
			return original is GameObject ? clone : clone.components[source.components.IndexOf((Component)original)];
		}

		/// <summary>
		/// Unity also destroys components and defers destruction to the end of the frame. Here only
		/// a GameObject is destroyed, at once, by removing it from Scene.objects, and any other
		/// argument is ignored.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject gameObject) {
				gameObject.destroyed = true;
				Scene.objects.Remove(gameObject);
			}
		}

		public static void DestroyImmediate(Object obj) => Destroy(obj);
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		internal List<Component> components = new();
		internal bool started, destroyed;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
		}

		internal Component Add(Component part) {
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// A message that no component handles passes silently here, while Unity by default logs an
		/// error.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component part in components) {
				MethodInfo method = part.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null && !destroyed) method.Invoke(part, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component {
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		/// <summary>
		/// relativeTo is ignored and the offset is always added in world space, whereas Unity moves
		/// along the local axes for Space.Self.
		/// </summary>
		public void Translate(float x, float y, float z, Space relativeTo) => position += new Vector3(x, y, z);

		public Vector3 TransformDirection(Vector3 d) {
			Quaternion q = rotation;
			Vector3 t = new Vector3(q.y * d.z - q.z * d.y, q.z * d.x - q.x * d.z, q.x * d.y - q.y * d.x) * 2;
			return d + t * q.w + new Vector3(q.y * t.z - q.z * t.y, q.z * t.x - q.x * t.z, q.x * t.y - q.y * t.x);
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		/// <summary>
		/// Unity's default force mode divides by mass and uses the physics step; here velocity just
		/// grows by force times deltaTime.
		/// </summary>
		public void AddForce(float x, float y, float z) => velocity += new Vector3(x, y, z) * Time.deltaTime;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Material : Object {
		Dictionary<string, Color> colors = new();
		public Material() { }
		public Material(Material source) { colors = new(source.colors); }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Color GetColor(string propertyName) { colors.TryGetValue(propertyName, out Color color); return color; }
		public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play() { if (!AudioListener.pause) isPlaying = true; }
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class ParticleSystem : Component {
		public float startLifetime;
	}

	public class Collision {
		public GameObject gameObject { get; }
		public Collision(GameObject other) { gameObject = other; }
	}

	public static class Time {
		public static float deltaTime, time;
	}

	public static class Input {
		public static Dictionary<string, float> axes = new();
		public static HashSet<string> pressed = new();
		public static float GetAxis(string axisName) { axes.TryGetValue(axisName, out float value); return value; }
		public static bool GetKey(string name) => pressed.Contains(name);
		/// <summary>
		/// True whenever the name is in the pressed set, like GetKey, whereas Unity gives it only
		/// on the frame the button goes down.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
	}

	public static class GUI {
		public static string clicked, hud = "";
		public static bool Button(Rect position, string text) => text == clicked;
		public static void Label(Rect position, string text) => hud += text + "\n";
	}

	public static class Application {
		public static string levelAsked;
		public static bool quitAsked;
		public static void LoadLevel(string name) => levelAsked = name;
		public static void Quit() => quitAsked = true;
	}

	public static class Scene {
		public static List<GameObject> objects = new();

		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (GameObject g in objects.ToArray()) if (!g.started) { g.started = true; g.SendMessage("Start"); }
			foreach (GameObject g in objects.ToArray()) g.SendMessage("Update");
			foreach (GameObject g in objects) g.transform.position += (g.GetComponent<Rigidbody>()?.velocity ?? new Vector3()) * deltaTime;
			GUI.hud = "";
			foreach (GameObject g in objects.ToArray()) g.SendMessage("OnGUI");
		}
	}
}
