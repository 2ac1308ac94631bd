/*
 * Rotates obj by mouse drag. Each frame the button is held, the world-space pointer movement turns
 * obj about its local axes, pitch from vertical and yaw from horizontal motion, scaled by speed;
 * after release the last movement keeps turning it, fading linearly to zero over maxTweenTime. In
 * both phases a pitch that lands in a band just past 350 or 70 degrees is pushed back to that
 * limit, and roll is reset to zero.
 */
using UnityEngine;

/// <summary>
/// 使物体跟随手指旋转
/// </summary>
public class TouchGesture : MonoBehaviour
{

    bool tweened;
    float tweenTime;
    public GameObject obj;
    bool isDragging;
    Vector3 firstTouchPos;
    Vector3 curPos;
    Vector3 offsetPos;
    [Header("滑动灵敏度")]
    public float touchSensitivity = 0.5f;
    public float maxTweenTime = 2f;

    public float speed = 10;
    float aa = 2;
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        TouchDir();
    }

    void TouchDir()
    {
        // The !isDragging check keeps a second press during a drag from resetting firstTouchPos.
        if (Input.GetMouseButtonDown(0)&&!isDragging)
        {
            isDragging = true;
            tweened = false;
            firstTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0))
        {
            isDragging = false;
            tweened = true;
            tweenTime = 0;
            aa = 2;
        }
        if (isDragging)
        {
            curPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            offsetPos = firstTouchPos - curPos;
            firstTouchPos = curPos;
            obj.transform.Rotate(new Vector3( offsetPos.y,-offsetPos.x,0)*speed);
            Debug.Log(offsetPos * 1000f);
            // Pitch from 250 up to 350 snaps to 350 and pitch from 70 up to 160 snaps to 70, then
            // the yaw part is applied again so a horizontal drag still turns obj at the limit.
            if (obj.transform.localRotation.eulerAngles.x <= 350 && obj.transform.localRotation.eulerAngles.x >250)
            {
                obj.transform.localRotation = Quaternion.Euler(new Vector3(350, obj.transform.localRotation.eulerAngles.y, 0));
                obj.transform.Rotate(new Vector3(0, -offsetPos.x, 0) * speed);
            }
            else if (obj.transform.localRotation.eulerAngles.x >=70 && obj.transform.localRotation.eulerAngles.x < 160)
            {
                obj.transform.localRotation = Quaternion.Euler(new Vector3(70, obj.transform.localRotation.eulerAngles.y, 0));
                obj.transform.Rotate(new Vector3(0, -offsetPos.x, 0) * speed);
            }
            // Local rotations on x and y can build up roll, so z is reset to 0 every frame.
            obj.transform.localRotation = Quaternion.Euler(new Vector3(obj.transform.localRotation.eulerAngles.x, obj.transform.localRotation.eulerAngles.y, 0));
        }
        else if (tweened)
        {
            tweenTime += Time.deltaTime;
            if (tweenTime >= maxTweenTime)
            {
                tweened = false;
                return;
            }

            // At tweenTime 1 of 2 the step is half the last drag movement.
            Vector3 pos = offsetPos * (1-tweenTime/ maxTweenTime);
            obj.transform.Rotate(new Vector3(pos.y, -pos.x , 0) * speed);
            // Coasting uses narrower bands, 340 to 350 and 70 to 80, around the same limits.
            if (obj.transform.localRotation.eulerAngles.x <= 350 && obj.transform.localRotation.eulerAngles.x > 340)
            {
                obj.transform.localRotation = Quaternion.Euler(new Vector3(350, obj.transform.localRotation.eulerAngles.y, 0));
                obj.transform.Rotate(new Vector3(0, -pos.x, 0) * speed);
            }
            else if (obj.transform.localRotation.eulerAngles.x >= 70 && obj.transform.localRotation.eulerAngles.x < 80)
            {
                obj.transform.localRotation = Quaternion.Euler(new Vector3(70, obj.transform.localRotation.eulerAngles.y, 0));
                obj.transform.Rotate(new Vector3(0, -pos.x, 0) * speed);
            }
            obj.transform.localRotation = Quaternion.Euler(new Vector3(obj.transform.localRotation.eulerAngles.x, obj.transform.localRotation.eulerAngles.y,0));
        }
    }
}
