using UnityEngine;

public class LevelFailed : MonoBehaviour {
	GameplayController gpc;
	// Use this for initialization
	void Start () {
		gpc = FindObjectOfType<GameplayController> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void OnTriggerEnter(Collider obj){
		Debug.Log ("Trigger enter for game failed");
		// This trigger stays active, so every matching contact calls the failed screen again.
		if(obj.gameObject.CompareTag("Crash") || obj.gameObject.CompareTag("FootPathTraffic")){
			gpc.ShowLevelFailedScreen();
		}
	}
}
