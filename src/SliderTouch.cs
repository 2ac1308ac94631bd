/*
 * Follows the mouse in screen pixels during LateUpdate: while the button is held, offsetPos keeps
 * the movement since the previous frame, and after release a fade runs for maxTweenTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderTouch : MonoBehaviour
{

    bool isDragging;
    bool isTween;
    Vector3 lastTouchPos;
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
            isDragging = true;
            isTween = false;
            lastTouchPos = Input.mousePosition;
           
        }
        if (Input.GetMouseButtonUp(0))
        {
            isDragging = false;
            isTween = true;
            tweenTime = 0;

        }
        if (isDragging)
        {
            Vector3 mousePos = Input.mousePosition;
            offsetPos = lastTouchPos - mousePos;
            lastTouchPos = mousePos;
           
        }
        else if (isTween)
        {
            tweenTime += Time.deltaTime;
            if (tweenTime >= maxTweenTime)
            {
                isTween = false;
                return;
            }

            // The factor falls linearly from 1 to 0, e.g. at tweenTime 0.25 of 0.5 it is 0.5.
            Vector3 pos = offsetPos * (1 - tweenTime / maxTweenTime);
          
        }

    }
}
