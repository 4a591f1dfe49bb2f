using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Keeps the marker a fixed Distance from the player toward MapPoint, and swaps to MapPoint's own
/// sprite once it is closer.
/// </summary>
public class MidPoint : MonoBehaviour
{
    public GameObject Player;
    public GameObject MapPoint;

    public SpriteRenderer Image;
    public SpriteRenderer MapPointImage;

    public float Distance = 250;

    void Start()
    {
        Image = gameObject.GetComponent<SpriteRenderer>();
        MapPointImage = MapPoint.GetComponent<SpriteRenderer>();
    }

    // Returns the point C which is located along the line between A and B
    // at a distance of x from A
    public Vector3 LerpByDistance(Vector3 A, Vector3 B, float x)
    {
        // Example: with A at the origin, B at (0,0,500) and x 250, the point is (0,0,250). If A
        // equals B the direction is zero, so A is returned.
        return x * Vector3.Normalize(B - A) + A;
    }

    void Update()
    {
        if (MapPoint && Player)
        {
            transform.position = LerpByDistance
            (
                Player.transform.position,
                MapPoint.transform.position, Distance
            );

            float distanceToMapPoint = Vector3.Distance
            (
                Player.transform.position,
                MapPoint.transform.position
            );

            // Inside Distance, the marker would sit past the target, so the target's own sprite is
            // shown instead.
            if (distanceToMapPoint < Distance)
            {
                Image.enabled = false;
                MapPointImage.enabled = true;
            }
            else
            {
                Image.enabled = true;
                MapPointImage.enabled = false;
            }
        }
        else
        {
            // Keeps searching for the player until one tagged "Player" exists.
            Player = GameObject.FindGameObjectWithTag("Player");
        }

    }
}
