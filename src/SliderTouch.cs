using UnityEngine;
using UnityEngine.UI;

public class SliderTouch : MonoBehaviour
{

    bool flag;
    bool isTween;
    Vector3 lastTouchPos;
    /// <summary>
    /// Length in seconds of the glide after release.
    /// </summary>
    float maxTweenTime = 0.5f;
    float tweenTime;
    Vector3 offsetPos;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void LateUpdate()
    {
        TouchMove();
    }
    void TouchMove()
    {
        if (Input.GetMouseButtonDown(0))
        {
            flag = true;
            isTween = false;
            lastTouchPos = Input.mousePosition;
           
        }
        if (Input.GetMouseButtonUp(0))
        {
            flag = false;
            isTween = true;
            tweenTime = 0;

        }
        if (flag)
        {
            Vector3 url = Input.mousePosition;
            // lastTouchPos moves every frame, so offsetPos is the last frame's movement in screen
            // pixels, not the whole drag.
            offsetPos = lastTouchPos - url;
            lastTouchPos = url;
           
        }
        else if (isTween)
        {
            tweenTime += Time.deltaTime;
            if (tweenTime >= maxTweenTime)
            {
                isTween = false;
                return;
            }

            // Linear decay: at 0.25 s the offset is scaled by 0.5, and at 0.5 s it reaches zero.
            Vector3 pos = offsetPos * (1 - tweenTime / maxTweenTime);
          
        }

    }
}
