/*
 * Disables the first Camera found on this object or its children at start, if one exists.
 */
using UnityEngine;

public class FinalCarCamera : MonoBehaviour
{
    public RoadState roadState;
    Camera carCam;

    // Use this for initialization
    void Start()
    {
        carCam = gameObject.GetComponentInChildren<Camera>();
        if (carCam)
        {
            carCam.enabled = false;
        }
    }

    void Update()
    {
    }
}
