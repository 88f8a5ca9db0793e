// Stand-in for the Unity engine, which no registry serves and which is not rebuilt here: only the
// members that CarsActivation, the start and the tests call. No physics, rendering or sound; the host
// that runs the frames says which collider is inside a trigger.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform = new Transform ();
		List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
		}

		public bool activeSelf { get; private set; }

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		/// <summary>
		/// Finds the first component of that type or of a subclass of it, or null.
		/// </summary>
		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Calls the method of that name, private or public, on every script of the object, as the
		/// engine calls Start, Update and the trigger messages.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToArray ()) {
				MethodInfo method = script.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					method.Invoke (script, method.GetParameters ().Length == 0 ? null : new object[] { value });
				}
			}
		}
	}

	public class Transform {
		public Vector3 position;
		public Quaternion rotation;
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		List<IEnumerator> coroutines = new List<IEnumerator> ();

		public static void print (object message) {
			Debug.Log (message);
		}

		/// <summary>
		/// Runs the IEnumerator method of that name up to its first yield.
		/// </summary>
		public void StartCoroutine (string methodName) {
			IEnumerator coroutine = (IEnumerator) GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (this, null);
			if (coroutine.MoveNext ()) {
				coroutines.Add (coroutine);
			}
		}

		/// <summary>
		/// The engine's part, called by the host after Update each frame: resumes each coroutine
		/// whose WaitForSeconds has passed in frame time.
		/// </summary>
		public void RunCoroutines () {
			foreach (IEnumerator coroutine in coroutines.ToArray ()) {
				WaitForSeconds wait = coroutine.Current as WaitForSeconds;
				if (wait != null && (wait.seconds -= Time.deltaTime) > 0) {
					continue;
				}
				if (!coroutine.MoveNext ()) {
					coroutines.Remove (coroutine);
				}
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material ();
	}

	public class MeshRenderer : Renderer {
	}

	public class Material {
		public Texture mainTexture;
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Terrain : Behaviour {
		public TerrainData terrainData = new TerrainData ();
	}

	public class TerrainData {
		public SplatPrototype[] splatPrototypes = new SplatPrototype[0];
	}

	public class SplatPrototype {
		public Texture2D texture;
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () {
			return string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
		}
	}

	/// <summary>
	/// Keeps the Euler angles it was made from.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3 (x, y, z) };
		}
	}

	public static class Debug {
		public static void Log (object message) {
			System.Console.WriteLine (message);
		}
	}

	public static class Time {
		/// <summary>
		/// The length of the frame in seconds, set by the host that runs the frames.
		/// </summary>
		public static float deltaTime;
	}

	public static class Random {
		static System.Random random = new System.Random ();

		/// <summary>
		/// A whole number from min up to but not including max.
		/// </summary>
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	/// <summary>
	/// Keeps ints by key for the run; a key never set reads 0.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			return ints.GetValueOrDefault (key);
		}

		public static void SetInt (string key, int value) {
			ints [key] = value;
		}

		public static void DeleteAll () {
			ints.Clear ();
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}
}
