using UnityEngine;

public class IsInCamera : MonoBehaviour {

    public bool isRendering;

    float lastTime;
    float curtTime;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // curtTime only changes while a camera draws this object. An unchanged value means it was
        // not rendered since the last frame.
        if (curtTime!=lastTime)
        {
            isRendering = true;
        }
        else
        {
            isRendering = false;
        }

        lastTime = curtTime;
    }

    void OnWillRenderObject()
    {
        curtTime = Time.time;
    }
}
