/*
 * Keeps the NavMeshAgent children of this transform near currentVehicle, which is not assigned in
 * this class and is read on the first pass right after Start. Each pass relocates any child
 * farther than distanceBWFootPathTrafficAndVehicle to a random spot beside the vehicle, waits
 * DelayForFootPathTraffic seconds, then launches the next pass. LateUpdate drifts every child
 * slightly each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
public class MyVehicleTrafficController : MonoBehaviour
{
    public Transform currentVehicle;
    WaitForSeconds footPathDelay;
    public float DelayForFootPathTraffic = 5.0f, distanceBWFootPathTrafficAndVehicle = 20.0f;
    Vector3 trafficDumyPath = new Vector3(0, 0, 0);
    WaitForSeconds trafficMoveDelay = new WaitForSeconds(.15f);

    void Start()
    {
        // Built before the coroutine starts, because a pass with no far children reaches this wait
        // immediately.
        footPathDelay = new WaitForSeconds(DelayForFootPathTraffic);
        StartCoroutine(ManageFootPathTraffic());
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator ManageFootPathTraffic()
    {
        foreach (Transform traffic in transform)
        {
            if (Vector3.Distance(traffic.position, currentVehicle.position) > distanceBWFootPathTrafficAndVehicle)
            {
                // The object and its agent are off while the position is rewritten, and both are
                // switched back on afterwards.
                traffic.gameObject.SetActive(false);
                traffic.GetComponent<NavMeshAgent>().enabled = false;
                // Random quadrant around the vehicle, offsets of 10 to 0.7 x distance per axis, so
                // the spot stays within the distance.
                switch (Random.Range(0, 100000) % 4)
                {
                    case 0:
                        {
                            traffic.position = new Vector3(currentVehicle.position.x + Random.Range(10.0f, distanceBWFootPathTrafficAndVehicle * 0.7f),-100, currentVehicle.position.z + Random.Range(10.0f, distanceBWFootPathTrafficAndVehicle * 0.7f));
                            break;
                        }
                    case 1:
                        {
                            traffic.position = new Vector3(currentVehicle.position.x - Random.Range(10.0f, distanceBWFootPathTrafficAndVehicle * 0.7f),-100,currentVehicle.position.z - Random.Range(10.0f, distanceBWFootPathTrafficAndVehicle * 0.7f));
                            break;
                        }
                    case 2:
                        {
                            traffic.position = new Vector3(currentVehicle.position.x - Random.Range(10.0f, distanceBWFootPathTrafficAndVehicle * 0.7f),-100, currentVehicle.position.z + Random.Range(10.0f, distanceBWFootPathTrafficAndVehicle * 0.7f));
                            break;
                        }
                    case 3:
                        {
                            traffic.position = new Vector3(currentVehicle.position.x + Random.Range(10.0f, distanceBWFootPathTrafficAndVehicle * 0.7f),-100,currentVehicle.position.z - Random.Range(10.0f, distanceBWFootPathTrafficAndVehicle * 0.7f));
                            break;
                        }
                }
                traffic.GetComponent<NavMeshAgent>().enabled = true;
                traffic.gameObject.SetActive(true);
                // Each case writes y as -100, so this branch runs only if y is above 0 after the
                // agent is enabled again.
                if (traffic.position.y > 0)
                {
                    traffic.GetComponent<NavMeshAgent>().SetDestination(traffic.GetChild(0).position);
                    traffic.LookAt(traffic.GetChild(0));
                }
                // Spaces relocations 0.15 seconds apart, one child at a time.
                yield return trafficMoveDelay;
            }
        }
        yield return footPathDelay;
        // The next pass is a new coroutine, and this one ends after starting it, so passes never
        // overlap.
        StartCoroutine(ManageFootPathTraffic());
    }
    void LateUpdate()
    {
        foreach (Transform child in transform)
        {
            // Moves each child 0.5 units per second along each of its local axes, whatever its
            // agent is doing.
            child.Translate(Vector3.one * 5 * 0.1f * Time.deltaTime);
        }
    }

}
