/*
 * Handles one parking stop. Once enough Vehicle-tagged colliders are inside this trigger, it times
 * how long they stay. After timeRequiredForParkingStay seconds it removes its own box colliders,
 * hides its children and starts the passenger exchange. Passengers in passengersDown walk out on
 * reversed spline paths, while passengersUp board on free seat paths from VehicleController, and
 * the vehicle's Rigidbody is kinematic in the meantime. IncreaseUpCounter and IncreaseDownCounter
 * count finished passengers; when both groups are done, this stop deactivates and nextParkingLot
 * is activated. With no passengers, that handoff happens immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParkingController : MonoBehaviour
{
    public GameObject nextParkingLot;
    public GameObject[] passengersUp;
    public GameObject[] passengersDown;
    /// <summary>
    /// Number of Vehicle colliders currently inside; 4 or more starts the stay timer.
    /// </summary>
    int triggerCounter;
    int upCounter;
    int downCounter;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    bool isVehicleStayInParking = false;
    float currentStayTime = 0;
    public float timeRequiredForParkingStay = 5;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Vehicle")
        {
            triggerCounter++;
            // The third child is hidden on the first Vehicle contact and stays hidden.
            transform.GetChild(2).gameObject.SetActive(false);

            // Every entry that leaves the count at 4 or more resets the timer, so a fifth collider
            // arriving restarts the wait from zero.
            if (triggerCounter >= 4)
            {
                currentStayTime = 0;
                isVehicleStayInParking = true;
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Vehicle")
        {
            triggerCounter--;
            // Falling below 4 stops the timer; it restarts from 0 only when the count climbs back
            // to 4.
            if (triggerCounter < 4)
            {
                isVehicleStayInParking = false;
            }
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (isVehicleStayInParking && other.tag == "Vehicle" )
        {
            // This runs once per overlapping collider per physics step, so each call adds its share
            // of the step and the timer follows real time.
            currentStayTime += Time.deltaTime / triggerCounter;
            if (currentStayTime >= timeRequiredForParkingStay)
            {
                isVehicleStayInParking = false;
                // With isVehicleStayInParking cleared and these box colliders destroyed, this
                // completion branch runs once.
                BoxCollider[] colliders = GetComponents<BoxCollider>();
                for (int i = 0; i < colliders.Length; i++)
                {
                    Destroy(colliders[i]);
                }
                foreach (Transform child in transform)
                {
                    child.gameObject.SetActive(false);
                }
                Debug.Log("Parking Completed");
                // other is the collider whose call crossed the time limit. Its grandparent must
                // carry VehicleController and Rigidbody.
                StartPassengerWalkingIntoTheVehicle(other.transform);
            }
        }
    }
    public void StartPassengerWalkingIntoTheVehicle(Transform bus)
    {
        Debug.Log(bus.parent.parent.name + "N:T"+ bus.parent.parent.tag );
        if (bus.parent.parent.GetComponent<VehicleController>())
        {
            VehicleController vehicle = bus.parent.parent.GetComponent<VehicleController>();
            if ((passengersUp != null && passengersUp.Length > 0) || (passengersDown != null && passengersDown.Length > 0))
            {
                // The vehicle is made kinematic so physics does not move it during the exchange.
                bus.parent.parent.GetComponent<Rigidbody>().isKinematic = true;
                // Seats are freed before anyone boards, so boarders can take them.
                if (passengersDown != null)
                {
                    vehicle.freeSeats(passengersDown);
                }
                StartCoroutine(StartPassengerGoingInsideTheVehicle(vehicle, bus));
                StartCoroutine(StartPassengerGoingOutsideTheVehicle(vehicle, bus));
            }
            else
            {
                // With no passengers, this lot hands over to the next one straight away; CloseDoor
                // then repeats those same two steps.
                if (nextParkingLot != null)
                {
                    nextParkingLot.SetActive(true);
                    gameObject.SetActive(false);
                    CloseDoor();
                }
            }
        }
        else
        {
            Debug.Log("Vehicle Controller Not Found");
        }
    }
    IEnumerator StartPassengerGoingInsideTheVehicle(VehicleController vehicle,Transform bus)
    {
        // Both coroutines begin with a tiny wait, which resumes on a later frame.
        yield return new WaitForSeconds(0.0001f);
        if (passengersUp != null && passengersUp.Length > 0)
        {
            vehicle.GetComponent<Rigidbody>().isKinematic = true;
            for (int i = 0; i < passengersUp.Length; i++)
            {
                passengersUp[i].GetComponent<Animator>().SetBool("isIdle", false);
                passengersUp[i].GetComponent<Animator>().SetTrigger("MoveState");
                passengersUp[i].GetComponent<Animator>().SetBool("isWalking", true);
            }
            for (int i = 0; i < passengersUp.Length; i++)
            {
                // Each boarder is parented to the bus, given a free seat path, and has its
                // collider disabled before it starts moving.
                passengersUp[i].transform.parent = bus;
                passengersUp[i].GetComponent<SWS.splineMove>().SetPath(vehicle.getInSideTheVehiclePath());
                passengersUp[i].GetComponent<CapsuleCollider>().enabled = false;
                passengersUp[i].GetComponent<SWS.splineMove>().enabled = true;
                
                passengersUp[i].GetComponent<Animator>().SetBool("isWalking",true);
                passengersUp[i].GetComponent<Animator>().SetTrigger("MoveState");
                passengersUp[i].GetComponent<Animator>().SetBool("isIdle", false);
                // A random gap of 0 to 2.5 seconds staggers the passengers.
                yield return new WaitForSeconds(Random.Range(0,2.5f));
            }
        }
    }
    IEnumerator StartPassengerGoingOutsideTheVehicle(VehicleController vehicle, Transform bus)
    {
        yield return new WaitForSeconds(0.0001f);
        if (passengersDown != null && passengersDown.Length > 0)
        {
            vehicle.GetComponent<Rigidbody>().isKinematic = true;
            for (int i = 0; i < passengersDown.Length; i++)
            {
                // Alighting passengers move under the vehicle's parent and walk their current path
                // in reverse.
                passengersDown[i].transform.parent = vehicle.transform.parent;
                passengersDown[i].GetComponent<SWS.splineMove>().reverse = true;
                passengersDown[i].GetComponent<SWS.splineMove>().StartMove();

                passengersDown[i].GetComponent<Animator>().SetBool("isWalking", true);

                passengersDown[i].GetComponent<Animator>().SetTrigger("MoveState");
                passengersDown[i].GetComponent<Animator>().SetBool("isSitting",false);
                yield return new WaitForSeconds(Random.Range(0,2.5f));
            }
        }
    }
    public void IncreaseUpCounter()
    {
        upCounter++;
        // The counters are never reset. The handoff happens when both counts equal their array
        // lengths, and a null array counts as done. For example, with 3 boarding and 2 alighting,
        // the call that completes the second group triggers CloseDoor.
        if (upCounter == passengersUp.Length)
        {
            foreach (GameObject passenger in passengersUp)
            {
                // Once every boarder is counted, their local rotations are zeroed.
                passenger.transform.localEulerAngles = Vector3.zero;
            }
            if (passengersDown != null)
            {
                if (passengersDown.Length == downCounter)
                {
                    CloseDoor();
                }
            }
            else {
                CloseDoor();
            }
        }
    }
    public void IncreaseDownCounter()
    {
        downCounter++;
        if (downCounter == passengersDown.Length)
        {
            if (passengersUp != null)
            {
                if (passengersUp.Length == upCounter)
                {
                    CloseDoor();
                }
            }
            else{
                CloseDoor();
            }
        }
    }
    void CloseDoor()
    {
        // Without a nextParkingLot, this stop stays active with its colliders already removed.
        if (nextParkingLot != null)
        {
            nextParkingLot.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
