using UnityEngine;

/// <summary>
/// Empty behaviour, so adding it to a scene changes nothing.
/// </summary>
public class levelCompletionlevel5 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
