/*
 * Counts Pedestrian-tagged colliders inside this trigger, adding on enter and subtracting on exit;
 * HasPedestriansInside is true while that count is above zero.
 */
using UnityEngine;

public class CrossroadCheck : MonoBehaviour
{
    int pedestrianInside;

    void Start()
    {
        pedestrianInside = 0;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.CompareTo("Pedestrian") == 0)
        {
            pedestrianInside++;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag.CompareTo("Pedestrian") == 0)
        {
            pedestrianInside--;
        }
    }

    public bool HasPedestriansInside()
    {
        if (pedestrianInside > 0) return true;
        else return false;
    }
}
