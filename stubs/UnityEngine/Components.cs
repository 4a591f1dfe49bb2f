// Stand-in for the Unity engine, not Unity itself: assets as plain objects and the built-in components
// the scripts set (renderers, animator, physics, UI, navigation agent), plus UnityEvent.
using System.Collections.Generic;

namespace UnityEngine {

	public class Texture : Object {
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Sprite : Object {
	}

	public class RuntimeAnimatorController : Object {
	}

	public class AnimationClip : Object {
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
	}

	public class SpriteRenderer : Renderer {
	}

	/// <summary>Keeps its parameters; animation events reach the scripts as SendMessage calls from the host.</summary>
	public class Animator : Behaviour {
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		public RuntimeAnimatorController runtimeAnimatorController;

		public void SetBool(string name, bool value) {
			parameters[name] = value;
		}

		public bool GetBool(string name) {
			bool value;
			return parameters.TryGetValue(name, out value) && value;
		}

		public void SetTrigger(string name) {
			parameters[name] = true;
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
	}

	public class CapsuleCollider : Collider {
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}
}

namespace UnityEngine.AI {

	/// <summary>Keeps the destination; there is no navigation mesh to walk here.</summary>
	public class NavMeshAgent : Behaviour {
		public Vector3 destination;

		public bool SetDestination(Vector3 target) {
			destination = target;
			return true;
		}
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public class UnityEvent {
		UnityAction listeners;

		public void AddListener(UnityAction call) {
			listeners += call;
		}

		public void Invoke() {
			if (listeners != null) {
				listeners();
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms {
}
