// Stand-in for the Unity engine, not Unity itself: Engine is the host side that the Unity player and
// its scenes stand for (build settings, frames, input); beside it the static engine services the
// scripts call (Time, Input, Application, SceneManager, PlayerPrefs, Resources, Debug).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Engine {
		internal class Timer {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string methodName;
			public object wait;
			public float due;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static float frameSeconds, clock;
		static int frameCount;
		static int pendingScene = -1;
		static AsyncOperation pendingOperation;
		internal static int loadedScene = -1;

		/// <summary>Set by Application.Quit.</summary>
		public static bool quitRequested { get; internal set; }

		/// <summary>The build settings: a scene's index is its place in this list; build creates its objects.</summary>
		public static void AddScene(string name, Action build) {
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static void PressKey(KeyCode key) {
			pressed.Add(key);
		}

		public static void Reset() {
			objects.ForEach(go => go.destroyed = true);
			objects.Clear();
			scenes.Clear();
			timers.Clear();
			pressed.Clear();
			keys.Clear();
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1f;
			frameSeconds = clock = 0f;
			pendingScene = loadedScene = -1;
			pendingOperation = null;
			quitRequested = false;
			Advertisements.Advertisement.isInitialized = false;
		}

		/// <summary>One frame: a pending scene load, Awake/OnEnable, Start, Update, due timers and coroutines, LateUpdate.</summary>
		public static void Frame(float seconds) {
			if (pendingScene >= 0 && (pendingOperation == null || pendingOperation.allowSceneActivation)) {
				LoadPendingScene();
			}
			frameCount++;
			frameSeconds = seconds;
			keys.UnionWith(pressed);
			pressed.Clear();
			foreach (MonoBehaviour behaviour in Behaviours()) {
				behaviour.Refresh();
			}
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (behaviour && behaviour.live && !behaviour.started) {
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			Run("Update");
			clock += seconds * Time.timeScale;
			foreach (Timer timer in timers.ToArray()) {
				if (!timer.owner) {
					timers.Remove(timer);
				} else if (timer.frame < frameCount && (timer.wait is AsyncOperation operation ? operation.isDone : clock >= timer.due) && timers.Remove(timer)) {
					if (timer.routine == null) {
						timer.owner.Call(timer.methodName);
					} else {
						Step(timer);
					}
				}
			}
			Run("LateUpdate");
			keys.Clear();
		}

		static MonoBehaviour[] Behaviours() {
			return objects.SelectMany(go => go.GetComponents<MonoBehaviour>()).ToArray();
		}

		static void Run(string methodName) {
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (behaviour && behaviour.live && behaviour.started) {
					behaviour.Call(methodName);
				}
			}
		}

		internal static void Schedule(MonoBehaviour owner, string methodName, float seconds) {
			timers.Add(new Timer { owner = owner, methodName = methodName, due = clock + seconds, frame = frameCount });
		}

		/// <summary>Runs a coroutine to its next yield and waits: null a frame, WaitForSeconds scaled seconds, an AsyncOperation until done.</summary>
		internal static void Step(Timer timer) {
			if (!timer.routine.MoveNext() || !timer.owner || !timer.owner.gameObject.activeInHierarchy) {
				return;
			}
			timer.wait = timer.routine.Current;
			timer.due = clock + (timer.wait is WaitForSeconds delay ? delay.seconds : 0f);
			timer.frame = frameCount;
			timers.Add(timer);
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			timers.RemoveAll(timer => timer.owner == owner && timer.routine != null);
		}

		internal static void Load(int index, AsyncOperation operation) {
			if (index < 0 || index >= scenes.Count) {
				Debug.Log("Scene " + index + " couldn't be loaded: it is not in the build settings");
				return;
			}
			pendingScene = index;
			pendingOperation = operation;
		}

		internal static int SceneIndex(string name) {
			return scenes.FindIndex(scene => scene.Key == name);
		}

		static void LoadPendingScene() {
			foreach (GameObject go in objects.ToArray()) {
				Object.Destroy(go);
			}
			timers.Clear();
			loadedScene = pendingScene;
			pendingScene = -1;
			scenes[loadedScene].Value();
			if (pendingOperation != null) {
				pendingOperation.isDone = true;
				pendingOperation = null;
			}
		}
	}

	public static class Time {
		public static float timeScale = 1f;

		/// <summary>The frame's seconds times timeScale.</summary>
		public static float deltaTime { get { return Engine.frameSeconds * timeScale; } }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class AsyncOperation {
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
	}

	public enum KeyCode {
		Escape = 27
	}

	public static class Input {
		/// <summary>True during the frame after Engine.PressKey.</summary>
		public static bool GetKeyDown(KeyCode key) {
			return Engine.keys.Contains(key);
		}
	}

	public static class Application {
		/// <summary>A host setting.</summary>
		public static string bundleIdentifier = "com.example.game";

		public static int loadedLevel { get { return Engine.loadedScene; } }

		public static void LoadLevel(string name) {
			Engine.Load(Engine.SceneIndex(name), null);
		}

		public static void LoadLevel(int index) {
			Engine.Load(index, null);
		}

		public static void Quit() {
			Console.WriteLine("Application.Quit");
			// Only prints and sets quitRequested, and frames keep running afterwards; Unity's
			// player closes on this call.
			Engine.quitRequested = true;
		}

		public static void OpenURL(string url) {
			// Only prints the address; Unity passes it to the system to open.
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values are kept only in this dictionary for the life of the process, and only ints are
		/// held; Unity's PlayerPrefs are saved to disk and kept between runs.
		/// </summary>
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}

	public static class Resources {
		/// <summary>Nothing is loaded from asset files here, so there is nothing to unload.</summary>
		public static void UnloadUnusedAssets() {
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static void LoadScene(int sceneBuildIndex) {
			Engine.Load(sceneBuildIndex, null);
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) {
			AsyncOperation operation = new AsyncOperation();
			Engine.Load(sceneBuildIndex, operation);
			return operation;
		}
	}
}
