// Stand-in for the SWS waypoint walker (a store asset that is not here): a small working replacement
// that walks straight lines between waypoints.
using UnityEngine;
using UnityEngine.Events;

namespace SWS {

	public class PathManager : MonoBehaviour {
		public Transform[] waypoints;
	}

	public class splineMove : MonoBehaviour {
		public PathManager pathContainer;
		public float speed = 5f;
		public int startPoint;
		public bool reverse;
		public bool onStart;
		/// <summary>Raised when the walker reaches the end of its path.</summary>
		public UnityEvent movementEndEvent = new UnityEvent();
		int next = -1;
		bool paused;

		void Start() {
			if (onStart) {
				StartMove();
			}
		}

		/// <summary>Walks from startPoint, or from the last waypoint backwards when reverse.</summary>
		public void StartMove() {
			paused = false;
			next = reverse ? pathContainer.waypoints.Length - 1 : startPoint;
		}

		public void SetPath(PathManager path) {
			pathContainer = path;
			StartMove();
		}

		/// <summary>0 seconds pauses until Resume.</summary>
		public void Pause(float seconds) {
			paused = true;
			if (seconds > 0f) {
				Invoke("Resume", seconds);
			}
		}

		public void Resume() {
			paused = false;
		}

		void Update() {
			if (next < 0 || paused) {
				return;
			}
			Vector3 target = pathContainer.waypoints[next].position;
			float step = speed * Time.deltaTime;
			if (Vector3.Distance(transform.position, target) > step) {
				transform.position = transform.position + Vector3.Normalize(target - transform.position) * step;
				return;
			}
			transform.position = target;
			next += reverse ? -1 : 1;
			if (next < 0 || next >= pathContainer.waypoints.Length) {
				next = -1;
				movementEndEvent.Invoke();
			}
		}
	}
}
