using UnityEngine;

/// <summary>
/// Chain of checkpoints: each one hides itself and shows the next, and the final one ends the
/// level.
/// </summary>
public class checkPointHandler : MonoBehaviour
{			
	public bool isFinalCheckPoint;
    public GameObject nextCheckPoint;	
	GameplayController gpc;
	public bool EndAnimationFalg;                     //Checking the EndAnimation 
	public GameObject EndAnimation;                   //Getting the End Animation
	public GameObject CanvasControl;        //Getting the  Control Canvas
	public GameObject washbox;              // for the gas station washbox
	public bool washboxflag;                // for turning the animation on/off 
	// Use this for initialization
	void Start () {						
		gpc = FindObjectOfType<GameplayController>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void OnTriggerEnter (Collider obj){	
		if(obj.CompareTag("Player"))
		{		
			gameObject.SetActive (false);				
			if(!isFinalCheckPoint){				
				// Every checkpoint that is not final needs nextCheckPoint assigned.
				nextCheckPoint.gameObject.SetActive (true);
			}
			else{
				// The final checkpoint plays an end animation, optionally with the wash box,
				// instead of showing the level complete screen straight away.
				if(EndAnimationFalg) {
					gpc.SelectedPlayer.gameObject.SetActive(false);
					if (washboxflag) {
						washbox.GetComponent<Animator>().enabled = true;
					}
					CanvasControl.gameObject.SetActive(false);
					EndAnimation.gameObject.SetActive(true);
				}
				else {
					gpc.ShowLevelCompelteScreen();
				}
			}		
		}		
	}
}
