using UnityEngine;

public class Test01 : MonoBehaviour
{
    public GameObject obj;
    public Car car;
    Vector3 startPos;
    // Use this for initialization
    void Start()
    {
        startPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Copies the car's world position every frame, with no offset or smoothing.
        transform.position = new Vector3(car.transform.position.x, car.transform.position.y, car.transform.position.z);
    }
}
