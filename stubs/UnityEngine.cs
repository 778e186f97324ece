// Stand-in for the Unity engine, not the engine: only the members that the game's scripts call,
// plus what the example host needs to play the engine's part (make objects, add components, send
// messages by name, hold a key for one frame, let time pass).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { None, LeftControl, Escape }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString ()
		{
			return $"({x}, {y}, {z})";
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Makes "name(Clone)" in the scene at the given place.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject (original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static void Destroy (Object obj)
		{
			GameObject.scene.Remove (obj as GameObject);
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Every object of the loaded scene, in the order made.
		/// </summary>
		public static readonly List<GameObject> scene = new List<GameObject> ();

		public bool activeSelf = true;
		public string tag = "Untagged";
		public readonly Transform transform;
		readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = (Transform)AddComponent (typeof (Transform));
			scene.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public bool CompareTag (string tag)
		{
			return this.tag == tag;
		}

		public Component AddComponent (Type type)
		{
			Component component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject Find (string name)
		{
			return scene.Find (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;
	}

	public class RectTransform : Transform
	{
		public Vector3 localPosition;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message)
		{
			Console.WriteLine (message);
		}

		/// <summary>
		/// Calls the named method of this script, private ones too, as the engine does.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method.Invoke (this, value == null ? null : new[] { value });
		}

		public void Invoke (string methodName, float time)
		{
			Time.Later (time, () => SendMessage (methodName));
		}
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
			Console.WriteLine ("AudioSource: plays " + clip.name);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Input
	{
		/// <summary>
		/// The key the host holds down for this frame.
		/// </summary>
		public static KeyCode keyDown;

		public static bool GetKeyDown (KeyCode key)
		{
			return key == keyDown;
		}
	}

	public static class Time
	{
		public static float time, timeScale = 1;
		/// <summary>
		/// What Invoke scheduled, with the time it is due.
		/// </summary>
		public static readonly List<(float at, Action call)> later = new List<(float at, Action call)> ();

		public static void Later (float delay, Action call)
		{
			later.Add ((time + delay, call));
		}

		/// <summary>
		/// Lets the seconds pass and runs what is due by then.
		/// </summary>
		public static void Pass (float seconds)
		{
			time += seconds;
			foreach (var due in later.FindAll (l => l.at <= time)) {
				later.Remove (due);
				due.call ();
			}
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only: ints and strings by key.
		/// </summary>
		public static readonly Dictionary<string, object> saved = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			return saved.TryGetValue (key, out object value) && value is int i ? i : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "")
		{
			return saved.TryGetValue (key, out object value) && value is string s ? s : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			saved [key] = value;
		}

		public static void SetString (string key, string value)
		{
			saved [key] = value;
		}

		public static void DeleteKey (string key)
		{
			saved.Remove (key);
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class Application
	{
		/// <summary>
		/// The scene index last asked for, or -1 while the scene that was started stays.
		/// </summary>
		public static int loadedLevel = -1;

		public static void LoadLevel (int index)
		{
			loadedLevel = index;
			Console.WriteLine ("Application: loads scene " + index);
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("Application: opens " + url);
		}

		public static void Quit ()
		{
			Console.WriteLine ("Application: quits");
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public RectTransform rectTransform = new RectTransform ();
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
