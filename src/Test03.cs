using UnityEngine;

public class Test03 : MonoBehaviour
{
    public Car car;
    public GameObject ooo;
    public GameObject obj;
    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
      // Pins obj to ooo every frame; both fields must be assigned.
      obj.transform.position =  ooo.transform.position;
    }
}
