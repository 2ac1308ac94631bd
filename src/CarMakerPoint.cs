/*
 * Trigger zone that asks TrafficTest.single to create cars at its own position, direction and
 * spline segment when an object named CameraCtrl enters an empty zone.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

public class CarMakerPoint : MonoBehaviour {

    public Vector3 forwd;
    public CurvySplineSegment target;
    public int bodys;
    public bool iscanmake=true;

    void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (iscanmake==false)
        {
            return;
        }

        if (bodys != 0)
        {
            bodys++;
            return;
        }

        if (other.gameObject.name== "CameraCtrl")
        {
            TrafficTest.single.CreatCars(forwd, transform.position, target, this);
        }

        bodys++;
    }

    void OnTriggerExit(Collider other)
    {

        // Clamped at zero so a stray exit cannot leave the count negative.
        bodys--;

        if (bodys<=0)
        {
            bodys = 0;
        }
    }
}
