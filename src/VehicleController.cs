using UnityEngine;

/// <summary>
/// Sets the body texture of the chosen vehicle, swaps door animators, and hands out free seat
/// paths.
/// </summary>
public class VehicleController : MonoBehaviour
{
    public Texture[] vehicleBodyTxtr;
    public Material vehicleBodyMtr;    
    public RuntimeAnimatorController[] doorOpenCloseAnimatior;
    public GameObject[] doors;
    public Transform vehicleEneterencePaths;
    public Transform passengerDirection;
    bool[] ocupiedSeatList;

    int randIndex;
	// Use this for initialization
	void Start () {
        // One flag per entrance path; a seat stays taken until its passenger alights.
        ocupiedSeatList = new bool[vehicleEneterencePaths.childCount];
        // vehicleBodyTxtr must hold an entry for each vehicle index.
        vehicleBodyMtr.mainTexture = vehicleBodyTxtr[GameContants.currentVehicle];
	}
    public void OpenDoors()
    {
        if (doors != null)
        {
            for (int i = 0; i < doors.Length; i++)
            {
                // The first half of doors use controllers 0 and 2, the rest use 1 and 3; with 3
                // doors only door 0 is in the first half.
                if (i < doors.Length / 2)
                {
                    doors[i].GetComponent<Animator>().runtimeAnimatorController = doorOpenCloseAnimatior[0];
                }
                else
                {
                    doors[i].GetComponent<Animator>().runtimeAnimatorController = doorOpenCloseAnimatior[1];
                }
                doors[i].GetComponent<Animator>().enabled = true;
            }
        }
    }
    public void CloseDoors()
    {
        if (doors != null)
        {
            for (int i = 0; i < doors.Length; i++)
            {
                if (i < doors.Length / 2)
                {
                    doors[i].GetComponent<Animator>().runtimeAnimatorController = doorOpenCloseAnimatior[2];
                }
                else
                {
                    doors[i].GetComponent<Animator>().runtimeAnimatorController = doorOpenCloseAnimatior[3];
                }
                doors[i].GetComponent<Animator>().enabled = true;
            }
        }
    }
    public SWS.PathManager getInSideTheVehiclePath()
    {
        // Picks random seats until it finds a free one; this never ends once every seat is taken,
        // so boarders at a stop must not outnumber the seats left free.
        while (true)
        {
            randIndex = Random.Range(0, 100000) % vehicleEneterencePaths.childCount;
            if (!ocupiedSeatList[randIndex])
            {
                ocupiedSeatList[randIndex] = true;
                break;
            }
        }
        return vehicleEneterencePaths.GetChild(randIndex).GetComponent<SWS.PathManager>();
    }
    public void freeSeats(GameObject[] alightingPassengers)
    {
        // Each alighting passenger gives back the seat whose path it walks out on.
        for (int i = 0; i < vehicleEneterencePaths.childCount; i++)
        {
            foreach (GameObject passenger in alightingPassengers)
            {
                if (passenger.GetComponent<SWS.splineMove>().pathContainer.transform == vehicleEneterencePaths.GetChild(i))
                {
                    ocupiedSeatList[i] = false;
                }
            }
        }
    }
}
