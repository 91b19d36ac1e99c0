// Stand-in for the Unity engine (namespace UnityEngine), which is not rebuilt here: only the members
// that the game's scripts call, plus what a host (the example, the tests) needs to play the engine's
// part. What the engine would do outside the scene (sound, URLs, scene loads, quit, messages) prints
// one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public string name;
		float destroyTime = float.PositiveInfinity;

		/// <summary>As in Unity, a destroyed object tests false.</summary>
		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && Time.time < obj.destroyTime;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			obj.destroyTime = Math.Min(obj.destroyTime, Time.time + t);
		}
	}

	public class GameObject : Object
	{
		/// <summary>The objects of the scene; a host clears it when it loads another one.</summary>
		public static readonly List<GameObject> sceneObjects = new List<GameObject>();
		readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			sceneObjects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>Calls the method on every MonoBehaviour of this object, public or not.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method == null)
					continue;
				object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
				received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				throw new MissingMethodException(name, methodName);
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			Console.WriteLine("message: " + methodName + "(" + value + ") to " + name);
			SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
			for (int i = 0; i < transform.childCount; i++)
				transform.GetChild(i).gameObject.BroadcastMessage(methodName, value, options);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return sceneObjects.FirstOrDefault(o => o && o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Animator : Behaviour { }

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 position;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string name)
		{
			return children.Find(child => child.gameObject.name == name);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		/// <summary>Moves at most maxDistanceDelta towards target, never past it.</summary>
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			if (distance <= maxDistanceDelta || distance == 0)
				return target;
			float f = maxDistanceDelta / distance;
			return new Vector3(current.x + (target.x - current.x) * f, current.y + (target.y - current.y) * f, current.z + (target.z - current.z) * f);
		}

		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	/// <summary>The host sets deltaTime and moves time on before each frame.</summary>
	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	/// <summary>The host sets the key pressed in a frame and clears it after.</summary>
	public static class Input
	{
		public static KeyCode pressed;

		public static bool GetKeyDown(KeyCode key) { return pressed == key; }
	}

	/// <summary>Kept as key=value lines in a text file, so the next start sees what this one saved.</summary>
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.txt";

		static Dictionary<string, int> Read()
		{
			if (!File.Exists(path))
				return new Dictionary<string, int>();
			return File.ReadAllLines(path).Where(line => line.Contains('=')).Select(line => line.Split('='))
				.ToDictionary(pair => pair[0].Trim(), pair => int.Parse(pair[1]));
		}

		public static int GetInt(string key) { return Read().GetValueOrDefault(key); }
		public static bool HasKey(string key) { return Read().ContainsKey(key); }

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Application
	{
		public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }
		public static void Quit() { Console.WriteLine("application quit"); }

		public static AsyncOperation LoadLevelAsync(int index)
		{
			Console.WriteLine("load scene " + index + " (not in this project)");
			return new AsyncOperation();
		}
	}

	/// <summary>No other scene is here: the load only moves on with game time, one second in all.</summary>
	public class AsyncOperation
	{
		readonly float startTime = Time.time;

		public float progress { get { return Math.Min(1, Time.time - startTime); } }
	}

	public class AudioClip : Object { }
	public class Texture : Object { }
	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; Console.WriteLine("music plays"); }
		public void Stop() { isPlaying = false; Console.WriteLine("music stops"); }
		public void Pause() { isPlaying = false; Console.WriteLine("music paused"); }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Console.WriteLine("sound: " + clip.name + " at volume " + volumeScale);
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}
}
