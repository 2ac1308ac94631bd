/*
 * Turns this object smoothly toward the car: each frame it reads the LookAt angles, restores the
 * old rotation, then eases 5*deltaTime of the way toward them.
 */
using UnityEngine;

public class Test02 : MonoBehaviour
{
    public Car car;
    Vector3 startPos;
    public GameObject ooo;
    // Use this for initialization
    void Start()
    {
        startPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 rot = transform.eulerAngles;
        transform.LookAt(car.transform);
        Vector3 tarRot = transform.eulerAngles;
        transform.eulerAngles = rot;
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(tarRot), 5 * Time.deltaTime);
    }
}
