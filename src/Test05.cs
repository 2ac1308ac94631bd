using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Test05 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(Test());
    }

   // Update is called once per frame
    void Update()
    {

    }
    IEnumerator Test() {
        float time = 5;
        while (time > 0) {
            // yield return 0 waits one frame; the loop ends after about five seconds of scaled
            // game time.
            yield return 0;
            time -= Time.deltaTime;
        }
        Debug.Log("afagggggggggggggggg");
    }
}
