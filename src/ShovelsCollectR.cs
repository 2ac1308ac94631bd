/*
 * Has only empty Start, Update and collision handlers, so attaching it has no effect.
 */
using UnityEngine;

public class ShovelsCollectR : MonoBehaviour
{
  
    void Start()
    {

    }

    void Update()
    {
       
    }

    void OnCollisionEnter(Collision collision)
    {

    }

    void OnCollisionExit(Collision collision)
    {

    }

}
