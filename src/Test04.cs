/*
 * Turns drag input into camera orbit changes by adding to SmoothFollow_C.instance.modify_x and
 * modify_y. Update takes mouse input through TouchTest03 on PC and the first touch through
 * TouchTest04 otherwise, both converting positions with Camera.main.ScreenToWorldPoint. While
 * dragging, each frame's position change moves yaw and pitch, with pitch clamped to 10..80; after
 * release the last change is replayed at 10% and fades to zero over maxTweenTime. MyGameManager's
 * touchMove decides whether a press starts a drag, and SliderTouchIsActive whether a drag moves
 * the camera.
 */
using UnityEngine;
using ExtensityMethodLibrary;
public class Test04 : MonoBehaviour
{
    bool isDragging;
    Vector3 lastTouchPos;
    float speed01 = 5;
    float speed02 = 5;
    float aa;

    bool tweened;
    public float maxTweenTime = 2f;
    float tweenTime;
    Vector3 offset;
    int touchId;
    bool isTouch;
    Touch mTouch;
    // Use this for initialization
    void Start()
    {
        // Turns this component off as soon as it starts, so Update runs only after other code sets
        // enabled back to true.
        gameObject.GetComponent<Test04>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (MyGameManager.GetInstance().isPC)
        {
            TouchTest03();
        }
        else
        {
            TouchTest04();
        }
    }
    /// <summary>
    /// Handles the first touch phase by phase and applies movement only in the Moved phase, without
    /// checking touchMove or SliderTouchIsActive.
    /// </summary>
    void TouchTest02()
    {
        if (Input.touchCount > 0)
        {

            mTouch = Input.GetTouch(0);
            if (mTouch.phase == TouchPhase.Began)
            {
                tweened = false;
                lastTouchPos = Camera.main.ScreenToWorldPoint(mTouch.position);
            }
            else if (mTouch.phase == TouchPhase.Moved)
            {
                Vector3 touchPos = Camera.main.ScreenToWorldPoint(mTouch.position);
                offset = lastTouchPos - touchPos;
                lastTouchPos = touchPos;
                // Doubled speed: a horizontal change of 0.1 world units moves yaw by 0.1*5*2 = 1
                // degree, and a drag to the right makes offset.x negative and so raises modify_y.
                SmoothFollow_C.instance.modify_y -= offset.x * speed01 * 2;
                SmoothFollow_C.instance.modify_x += offset.y * speed02 * 2;
                SmoothFollow_C.instance.modify_x = Mathf.Clamp(SmoothFollow_C.instance.modify_x, 10, 80);
            }
            else if (mTouch.phase == TouchPhase.Ended)
            {
                tweened = true;
                tweenTime = 0;

            }

        }
        // Inertia: at tweenTime 0.5 of 2 the factor is 0.1*(1-0.25) = 0.075 of the last change,
        // and the return on timeout skips the final step.
        if (tweened)
        {
            tweenTime += Time.deltaTime;
            if (tweenTime >= maxTweenTime)
            {
                tweened = false;
                return;
            }

            Vector3 pos = offset * 0.1f * (1 - tweenTime / maxTweenTime);
            SmoothFollow_C.instance.modify_y -= pos.x * speed01 * 2;
            SmoothFollow_C.instance.modify_x += pos.y * speed02 * 2;
            SmoothFollow_C.instance.modify_x = Mathf.Clamp(SmoothFollow_C.instance.modify_x, 10, 80);
        }

    }
    /// <summary>
    /// Phases only set flags here; the movement itself is applied below on every frame while
    /// isDragging stays true, using the last known touch position.
    /// </summary>
    void TouchTest04()
    {
        if (Input.touchCount > 0)
        {

            mTouch = Input.GetTouch(0);
            if (mTouch.phase == TouchPhase.Began)
            {
                if (MyGameManager.GetInstance().touchMove)
                {
                    isDragging = true;
                }
               
                tweened = false;
                lastTouchPos = Camera.main.ScreenToWorldPoint(mTouch.position);
            }
            else if (mTouch.phase == TouchPhase.Moved)
            {
                if (MyGameManager.GetInstance().touchMove)
                {
                    isDragging = true;
                }
              
            }
            else if (mTouch.phase == TouchPhase.Ended)
            {
                isDragging = false;
                tweened = true;
                tweenTime = 0;

            }

        }
        // SliderTouchIsActive is checked each frame without ending the drag; while it is false
        // lastTouchPos is not updated, so movement made meanwhile lands in one frame once it is
        // true again.
        if (isDragging && MyGameManager.GetInstance().SliderTouchIsActive)
        {
            Vector3 touchPos = Camera.main.ScreenToWorldPoint(mTouch.position);
            offset = lastTouchPos - touchPos;
            lastTouchPos = touchPos;
            SmoothFollow_C.instance.modify_y -= offset.x * speed01 * 2;
            SmoothFollow_C.instance.modify_x += offset.y * speed02 * 2;
            SmoothFollow_C.instance.modify_x = Mathf.Clamp(SmoothFollow_C.instance.modify_x, 10, 80);
        }
        else if (tweened)
        {
            tweenTime += Time.deltaTime;
            if (tweenTime >= maxTweenTime)
            {
                tweened = false;
                return;
            }

            Vector3 pos = offset * 0.1f * (1 - tweenTime / maxTweenTime);
            SmoothFollow_C.instance.modify_y -= pos.x * speed01 * 2;
            SmoothFollow_C.instance.modify_x += pos.y * speed02 * 2;
            SmoothFollow_C.instance.modify_x = Mathf.Clamp(SmoothFollow_C.instance.modify_x, 10, 80);
        }

    }
    /// <summary>
    /// Mouse variant in raw screen pixels, hence the smaller factors: a 20-pixel horizontal move
    /// changes yaw by 10 degrees and a 20-pixel vertical move changes pitch by 2.
    /// </summary>
    void TouchTest()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isDragging = true;
            tweened = false;
            lastTouchPos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            isDragging = false;
            tweened = true;
            tweenTime = 0;

        }
        if (isDragging && MyGameManager.GetInstance().SliderTouchIsActive)
        {
            Vector3 touchPos = Input.mousePosition;
            offset = lastTouchPos - touchPos;
            lastTouchPos = touchPos;
            SmoothFollow_C.instance.modify_y -= offset.x * 0.5f;
            SmoothFollow_C.instance.modify_x += offset.y * 0.1f;
            SmoothFollow_C.instance.modify_x = Mathf.Clamp(SmoothFollow_C.instance.modify_x, 10, 80);
        }
        else if (tweened)
        {
            tweenTime += Time.deltaTime;
            if (tweenTime >= maxTweenTime)
            {
                tweened = false;
                return;
            }

            Vector3 pos = offset * 0.1f * (1 - tweenTime / maxTweenTime);
            SmoothFollow_C.instance.modify_y -= pos.x * 0.5f;
            SmoothFollow_C.instance.modify_x += pos.y * 0.1f;
            SmoothFollow_C.instance.modify_x = Mathf.Clamp(SmoothFollow_C.instance.modify_x, 10, 80);
        }

    }
    /// <summary>
    /// Mouse variant in world units, like TouchTest04 but with speed01 and speed02 not doubled.
    /// </summary>
    void TouchTest03()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (MyGameManager.GetInstance().touchMove)
            {
                isDragging = true;
            }
            tweened = false;
            lastTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        // Each held frame raises isDragging again, so a press made while touchMove was off starts
        // dragging once it turns on.
        if (Input.GetMouseButton(0))
        {
            if (MyGameManager.GetInstance().touchMove)
            {
                isDragging = true;
            }
        }
        // Releasing starts inertia from whatever offset the last drag frame left.
        if (Input.GetMouseButtonUp(0))
        {
            isDragging = false;
            tweened = true;
            tweenTime = 0;

        }
        if (isDragging && MyGameManager.GetInstance().SliderTouchIsActive)
        {
            Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            offset = lastTouchPos - touchPos;
            lastTouchPos = touchPos;
            SmoothFollow_C.instance.modify_y -= offset.x * speed01 ;
            SmoothFollow_C.instance.modify_x += offset.y * speed02;
            SmoothFollow_C.instance.modify_x = Mathf.Clamp(SmoothFollow_C.instance.modify_x, 10, 80);
        }
        else if (tweened)
        {
            tweenTime += Time.deltaTime;
            if (tweenTime >= maxTweenTime)
            {
                tweened = false;
                return;
            }

            // Same fade as the other handlers: the replayed step shrinks linearly and reaches zero
            // at maxTweenTime.
            Vector3 pos = offset * 0.1f * (1 - tweenTime / maxTweenTime);
            SmoothFollow_C.instance.modify_y -= pos.x * speed01;
            SmoothFollow_C.instance.modify_x += pos.y * speed02;
            SmoothFollow_C.instance.modify_x = Mathf.Clamp(SmoothFollow_C.instance.modify_x, 10, 80);
        }

    }
}
