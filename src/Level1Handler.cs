using UnityEngine;

public class Level1Handler : MonoBehaviour {

	public GameObject levelHandlerGameobject;
	// Use this for initialization

	void Start () {
		// Switched on at start, so the handler object can be left inactive in the scene.
		levelHandlerGameobject.gameObject.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
