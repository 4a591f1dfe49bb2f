/*
 * At Start, spawns one MidPoint marker from the MapPointMidPoint prefab and points it at the
 * Player-tagged object and at this object. Enabling and disabling this component does the same to
 * the marker, and the marker is destroyed with this object.
 */
using UnityEngine;

public class MapPoint : MonoBehaviour
{
    public GameObject MapPointMidPoint;
    public GameObject MapPointMidPointInstance;

    void Start()
    {
        if (MapPointMidPoint != null)
        {
            MapPointMidPointInstance = Instantiate(MapPointMidPoint);
            MidPoint midPoint = MapPointMidPointInstance.GetComponent<MidPoint>();

            // If no Player-tagged object exists yet, MidPoint's Update keeps searching for one.
            midPoint.Player = GameObject.FindGameObjectWithTag("Player");
            midPoint.MapPoint = gameObject;
        }
    }
    void OnDisable()
    {
        if (MapPointMidPointInstance != null)
        {
            MapPointMidPointInstance.SetActive(false);
        }

        print("script was removed");
    }

    void OnDestroy()
    {
        if (MapPointMidPointInstance != null)
        {
            Destroy(MapPointMidPointInstance);
        }
    }

    void OnEnable()
    {
        if (MapPointMidPointInstance != null)
        {
            MapPointMidPointInstance.SetActive(true);
        }
        print("script was added");
    }
    void Update()
    {
        
    }
}
