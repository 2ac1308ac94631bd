using UnityEngine;

public class CollectRubbishes : MonoBehaviour
{

    //垃圾盒的标签
    void Start()
    {
        // The tag is set at runtime, so anything finding "CarBox" before this Start runs will miss
        // it.
        gameObject.tag = "CarBox";
    }

    // Update is called once per frame
    void Update()
    {

    }


}
