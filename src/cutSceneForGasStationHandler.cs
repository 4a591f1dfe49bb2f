using UnityEngine;

/// <summary>
/// Holds no logic and serves only as a marker component.
/// </summary>
public class cutSceneForGasStationHandler : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
