// Stand-in for the Unity engine, which can't be had here: only the members that src/ calls, and Engine, which plays
// Unity's part: it holds the scene, runs frames (Start, Update, coroutines, OnGUI), and clicks GUI buttons.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(string methodName) { Engine.StartCoroutine(this, methodName); }
	}

	public class Transform : Component {
		readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// This only adds the transform to the new parent's children and never removes it from a
		/// former parent, unlike Unity, where SetParent moves the transform.
		/// </summary>
		public void SetParent(Transform parent) { parent.children.Add(this); }
		/// <summary>
		/// This matches only a direct child by its exact name, whereas Unity's Transform.Find also
		/// accepts a slash-separated path to deeper children.
		/// </summary>
		public Transform Find(string name) { return children.Find(child => child.gameObject.name == name); }
	}

	public class GameObject {
		public string name;
		public Transform transform;
		internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : MonoBehaviour, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			// Only OnEnable is called here; Unity calls Awake before OnEnable when a component is
			// added.
			Engine.Call(component, "OnEnable");
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public static GameObject Find(string name) { return Engine.scene.Find(go => go.name == name); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time { public static float deltaTime; }
	/// <summary>
	/// The size is fixed at 1280 by 720 here, while Unity reports the real screen or window size.
	/// </summary>
	public static class Screen { public static int width = 1280, height = 720; }
	public struct Rect { public float x, y, width, height; }

	public class GUIStyle { public int fontSize; }
	public class GUISkin { public GUIStyle button = new GUIStyle(), label = new GUIStyle(), toggle = new GUIStyle(); }
	public class GUILayoutOption {}

	public static class GUI {
		public delegate void WindowFunction(int id);
		public static GUISkin skin = new GUISkin();
		public static bool enabled = true;
	}

	public static class GUILayout {
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.enabled && text == Engine.clicked; }
		public static void Label(string text, params GUILayoutOption[] options) {}

		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) {
			func(id);
			return screenRect;
		}
	}

	public static class Engine {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static string clicked;
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly List<KeyValuePair<float, IEnumerator>> coroutines = new List<KeyValuePair<float, IEnumerator>>();
		static float time;

		// Runs frames of step seconds for the given time.
		public static void Run(float seconds, float step = 0.02f) {
			Time.deltaTime = step;
			for(int frame = 0; frame < Math.Round(seconds / step); frame++) {
				time += step;
				List<MonoBehaviour> behaviours = scene.SelectMany(go => go.components).ToList();
				foreach(MonoBehaviour behaviour in behaviours)
					if(started.Add(behaviour)) Call(behaviour, "Start");
				foreach(MonoBehaviour behaviour in behaviours) Call(behaviour, "Update");
				List<KeyValuePair<float, IEnumerator>> due = coroutines.FindAll(c => c.Key <= time + step / 2);
				coroutines.RemoveAll(due.Contains);
				foreach(KeyValuePair<float, IEnumerator> coroutine in due) Resume(coroutine.Value);
				foreach(MonoBehaviour behaviour in behaviours) {
					GUI.enabled = true;
					Call(behaviour, "OnGUI");
				}
				clicked = null;
			}
		}

		// The GUI button with this text is clicked in the next frame.
		public static void Click(string text) { clicked = text; }

		// Unloads the scene, calling OnDisable on each behaviour.
		public static void Clear() {
			foreach(MonoBehaviour behaviour in scene.SelectMany(go => go.components)) Call(behaviour, "OnDisable");
			scene.Clear();
			started.Clear();
			coroutines.Clear();
		}

		internal static object Call(MonoBehaviour behaviour, string method) {
			MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return info == null ? null : info.Invoke(behaviour, null);
		}

		internal static void StartCoroutine(MonoBehaviour behaviour, string method) { Resume((IEnumerator)Call(behaviour, method)); }

		static void Resume(IEnumerator coroutine) {
			if(coroutine.MoveNext()) {
				WaitForSeconds wait = coroutine.Current as WaitForSeconds;
				coroutines.Add(new KeyValuePair<float, IEnumerator>(time + (wait == null ? 0 : wait.seconds), coroutine));
			}
		}
	}
}
