// Stand-in for the Unity engine, not Unity itself: the scene object model that the scripts in src/ call
// (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform), driven by Engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object obj) {
			return obj != null && !obj.destroyed;
		}

		/// <summary>Clones the object with its components (field values copied) and its children.</summary>
		public static GameObject Instantiate(GameObject original) {
			return original.Clone(null);
		}

		public static void Destroy(Object obj) {
			// Destruction happens at once and sends no OnDisable or OnDestroy; Unity destroys at
			// the end of the frame and calls both.
			GameObject go = obj as GameObject;
			if (go != null) {
				go.DestroyTree();
			} else if (obj is Component component) {
				component.gameObject.components.Remove(component);
				component.destroyed = true;
			}
		}

		public static T FindObjectOfType<T>() where T : Object {
			foreach (GameObject go in Engine.objects) {
				T found = go.GetComponent<T>();
				if (found != null && go.activeInHierarchy) {
					return found;
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		/// <summary>
		/// Any string is accepted here; Unity throws when a tag that is not defined in the project
		/// is set.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name = "New Game Object") {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			Attach(component);
			return component;
		}

		void Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		public bool CompareTag(string value) {
			return tag == value;
		}

		/// <summary>Awake and OnEnable, or OnDisable, run inside this call for the whole subtree.</summary>
		public void SetActive(bool value) {
			if (active == value) {
				return;
			}
			active = value;
			foreach (MonoBehaviour behaviour in Subtree().SelectMany(go => go.GetComponents<MonoBehaviour>()).ToArray()) {
				behaviour.Refresh();
			}
		}

		internal IEnumerable<GameObject> Subtree() {
			yield return this;
			foreach (Transform child in transform) {
				foreach (GameObject go in child.gameObject.Subtree()) {
					yield return go;
				}
			}
		}

		public static GameObject FindGameObjectWithTag(string value) {
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Engine.objects.FirstOrDefault(go => go.activeInHierarchy && go.tag == value);
		}

		/// <summary>Calls the method, public or not, on each MonoBehaviour; inactive objects get no message.</summary>
		public void SendMessage(string methodName, object value = null) {
			if (!activeInHierarchy) {
				return;
			}
			// A method that no behaviour has is skipped silently; by default, Unity's SendMessage
			// logs an error when no receiver is found.
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) {
				behaviour.Call(methodName, value);
			}
		}

		internal GameObject Clone(Transform parent) {
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components.Where(c => c != transform)) {
				// Field values are copied as they stand, so references to objects inside the
				// original still point there, and Awake waits for the next Engine frame; Unity's
				// Instantiate remaps such references to the copy and runs Awake during the call.
				copy.Attach(component.Copy());
			}
			foreach (Transform child in transform) {
				child.gameObject.Clone(copy.transform);
			}
			return copy;
		}

		internal void DestroyTree() {
			foreach (GameObject go in Subtree().ToArray()) {
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
				Engine.objects.Remove(go);
			}
			transform.parent = null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public bool CompareTag(string value) {
			return gameObject.CompareTag(value);
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return gameObject.GetComponents<T>();
		}

		internal virtual Component Copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled != value) {
					isEnabled = value;
					Refresh();
				}
			}
		}

		internal virtual void Refresh() {
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, live;

		/// <summary>Brings the lifecycle up to date: Awake once active, then OnEnable or OnDisable.</summary>
		internal override void Refresh() {
			bool active = gameObject.activeInHierarchy;
			if (!active) {
				Engine.StopCoroutines(this);
			} else if (!awoken) {
				awoken = true;
				Call("Awake");
			}
			bool now = active && enabled && !destroyed;
			if (now != live) {
				live = now;
				Call(now ? "OnEnable" : "OnDisable");
			}
		}

		internal void Call(string methodName, object value = null) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				object[] arguments = method.GetParameters().Length == 0 ? null : new object[] { value };
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			}
		}

		internal override Component Copy() {
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.awoken = copy.started = copy.live = false;
			return copy;
		}

		/// <summary>Calls the method after that many scaled seconds.</summary>
		public void Invoke(string methodName, float time) {
			Engine.Schedule(this, methodName, time);
		}

		/// <summary>Runs the routine at once to its first yield.</summary>
		public void StartCoroutine(IEnumerator routine) {
			// On an inactive object the routine still runs to its first yield before it is
			// dropped; Unity refuses to start it and logs an error.
			Engine.Step(new Engine.Timer { owner = this, routine = routine });
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	/// <summary>Translation-only hierarchy: a child's world position is its parent's plus its local one.</summary>
	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 localEulerAngles {
			get { return eulerAngles; }
			set { eulerAngles = value; }
		}

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = world;
			}
		}

		public void SetParent(Transform value) {
			parent = value;
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public int childCount { get { return children.Count; } }

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}

		public void Rotate(float x, float y, float z) {
			Vector3 angles = eulerAngles;
			eulerAngles = new Vector3(angles.x + x, angles.y + y, angles.z + z);
		}

		/// <summary>Moves along the transform's own axes.</summary>
		public void Translate(Vector3 translation) {
			position = position + rotation * translation;
		}

		public void LookAt(Transform target) {
			Vector3 direction = target.position - position;
			float flat = System.MathF.Sqrt(direction.x * direction.x + direction.z * direction.z);
			eulerAngles = new Vector3(-System.MathF.Atan2(direction.y, flat), System.MathF.Atan2(direction.x, direction.z), 0f) * (180f / System.MathF.PI);
		}
	}
}
