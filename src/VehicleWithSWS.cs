/*
 * Runs an AI vehicle along an SWS spline, placing it on its path's start waypoint at speed 15. A
 * Player or VehicleTraffic collider entering its trigger pauses it and stops the wheel Animators.
 * When the blocker leaves, or a stay reports anything else, it resumes after a random 5 to 15
 * second wait if it has not been stopped again. A VehicleTraffic block lasting 5 seconds teleports
 * it back to the start waypoint and resumes it immediately.
 */
using UnityEngine;
using System.Collections;


    public class VehicleWithSWS : MonoBehaviour
    {
        SWS.splineMove mSplineMove;
        public float vehicleMaxSpeed = 10f;

        // Use this for initialization
        void Start()
        {
            mSplineMove = GetComponent<SWS.splineMove>();
            mSplineMove.speed = 15;
            transform.position = mSplineMove.pathContainer.GetComponent<SWS.PathManager>().waypoints[mSplineMove.startPoint].position;
        }
        void WheelsMovements(bool isWheelMove)
        {
            foreach(Transform wheel in wheels)
            {
                wheel.GetComponent<Animator>().enabled = isWheelMove;
            }
        }

        bool isVehicleStopped;
        float stayTime;
        private void OnTriggerEnter(Collider collider)
        {
            if (!isVehicleStopped)
            {
                if (collider.tag == "Player" || collider.tag == "VehicleTraffic")
                {
                    // Only the first blocker stops the car; further entries while it is stopped
                    // are ignored, and stayTime starts from zero.
                    isVehicleStopped = true;
                    mSplineMove.Pause(0);
                    WheelsMovements(false);
                    stayTime = 0;
                }
            }
        }
        private void OnTriggerExit(Collider collider)
        {
            if (isVehicleStopped)
            {
                if (collider.tag == "Player" || collider.tag == "VehicleTraffic")
                {
                    isVehicleStopped = false;
                    // VehicleStartAgain checks isVehicleStopped again after its wait, so a new
                    // block during that time keeps the car paused.
                    StartCoroutine(VehicleStartAgain());
                    stayTime = 0;
                }
            }
        }
        private void OnTriggerStay(Collider collider)
        {
            // Any stay while not stopped, or with a collider that is neither Player nor
            // VehicleTraffic, sets the car moving again; a Player overlap keeps the stop.
            if (!isVehicleStopped || (collider.tag != "Player" && collider.tag != "VehicleTraffic"))
            {
                isVehicleStopped = false;
                StartCoroutine(VehicleStartAgain());
            }
            else
            {
                if (isVehicleStopped && collider.tag == "VehicleTraffic")
                {
                    // Adds up across stay calls with a VehicleTraffic collider; about 5 seconds of
                    // continuous overlap triggers the reset.
                    stayTime += Time.deltaTime;
                    if (stayTime >= 5f)
                    {
                        isVehicleStopped = false;
                        ResetVehicleAgain();
                    }
                }
            }
        }
        IEnumerator VehicleStartAgain()
        {
            // Several of these waits can be pending at once, because each stay call in the first
            // branch starts another.
            yield return new WaitForSeconds(Random.Range(5, 15.0f));
            if (!isVehicleStopped)
            {
                mSplineMove.Resume();
                WheelsMovements(true);
            }
        }
        void ResetVehicleAgain()
        {
            // Teleports the car back to its path's start waypoint before resuming.
            transform.position = mSplineMove.pathContainer.GetComponent<SWS.PathManager>().waypoints[mSplineMove.startPoint].position;
            mSplineMove.Resume();
            WheelsMovements(true);
        }
        public Transform[] wheels;
    }
