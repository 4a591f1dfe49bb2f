/*
 * Ends the level when a tagged collider reaches this trigger: a Player means the level is complete
 * and a Train means it has failed.
 */
using UnityEngine;

public class Level1DestinationController : MonoBehaviour {
	GameplayController gpc;
	// Use this for initialization
	void Start () {
		gpc = FindObjectOfType<GameplayController> ();
	}
	
	private void OnTriggerEnter(Collider obj){
		Debug.Log ("Trigger enter for game completion");
		if(obj.gameObject.CompareTag("Player")){
			gpc.ShowLevelCompelteScreen();
			// Deactivating this object stops further trigger calls, so a second result screen is
			// not raised.
			gameObject.SetActive(false);
		}
		if(obj.gameObject.CompareTag("Train")){
			gpc.ShowLevelFailedScreen();
			gameObject.SetActive(false);
		}
	}
}
