/*
 * Recycles the NavMeshAgent children of this transform around the selected vehicle. Half a second
 * after Start, it reads the vehicle from GameplayController and starts a coroutine. Each pass of
 * that coroutine moves every child farther than distanceBWFootPathTrafficAndVehicle to a random
 * spot near the vehicle and sends it toward its own first child. After DelayForFootPathTraffic
 * seconds it starts a fresh pass, so this repeats for the object's lifetime. LateUpdate adds a
 * constant drift to every child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
public class MyTrafficController : MonoBehaviour
{
    public Transform currentVehicle;
    WaitForSeconds footPathDelay;
    GameplayController gpc;
    public float DelayForFootPathTraffic = 5.0f, distanceBWFootPathTrafficAndVehicle = 20.0f;
    Vector3 trafficDumyPath = new Vector3(0, 0, 0);
    WaitForSeconds trafficMoveDelay = new WaitForSeconds(.15f);

    void Start()
    {
        gpc = FindObjectOfType<GameplayController>();
        // currentVehicle stays unset for this half second, and the coroutine is started only after
        // it has been read.
        Invoke("delay", .5f);
    }
    void delay()
    {
        currentVehicle = gpc.SelectedPlayer.transform;
        // footPathDelay is created first: with no child to move, the coroutine reaches it at once.
        footPathDelay = new WaitForSeconds(DelayForFootPathTraffic);
        StartCoroutine(ManageFootPathTraffic());
    }
    IEnumerator ManageFootPathTraffic()
    {
        foreach (Transform traffic in transform)
        {
            if (Vector3.Distance(traffic.position, currentVehicle.position) > distanceBWFootPathTrafficAndVehicle)
            {
                // The object and its agent are switched off before the move and switched back on
                // after it, so the new position is written while no agent is active.
                traffic.gameObject.SetActive(false);
                traffic.GetComponent<NavMeshAgent>().enabled = false;
                // Picks one of four diagonal quadrants; each offset is 10 to 0.7 x distance units per
                // axis, so 10 to 14 with the default of 20, and the spot stays within the distance.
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
                // Every case sets y to -100, so a destination and facing are given only if y is
                // above 0 once the agent is re-enabled.
                if (traffic.position.y > 0)
                {
                    traffic.GetComponent<NavMeshAgent>().SetDestination(traffic.GetChild(0).position);
                    traffic.LookAt(traffic.GetChild(0));
                }
                // At most one child is relocated per 0.15 seconds, spreading the work over several
                // frames.
                yield return trafficMoveDelay;
            }
        }
        yield return footPathDelay;
        // Each pass starts a new coroutine after its wait and then ends, so only one pass runs at
        // a time.
        StartCoroutine(ManageFootPathTraffic());
    }
    void LateUpdate()
    {
        foreach (Transform child in transform)
        {
            // Drifts every child by 0.5 units per second on each local axis.
            child.Translate(Vector3.one * 5 * 0.1f * Time.deltaTime);
        }
    }

}
