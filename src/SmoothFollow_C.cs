/*
 * Keeps this camera orbiting a target at a set distance, with pitch equal to the target's x angle
 * plus modify_x and yaw equal to its y angle plus modify_y. Start takes the helicopter from
 * UI_Game as target, sets the lens, picks the distance and per-level angles, then calls
 * InitCameraPos to place the camera at once. LateUpdate then repositions it each frame after the
 * target has moved, easing angles and distance toward their wanted values. modify_x and modify_y
 * are public and reachable through the static instance, so other scripts can steer the view at
 * runtime.
 */
using UnityEngine;

public class SmoothFollow_C : MonoBehaviour {

	/// <summary>
	/// Set in Start from UI_Game; LateUpdate and InitCameraPos do nothing while it is null.
	/// </summary>
	public Transform target;
    Transform mTransform;
	/// <summary>
	/// Orbit radius in world units; LateUpdate eases it toward oldDistance + modify_distance.
	/// </summary>
	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;
    /// <summary>
    /// Extra pitch in degrees added to the target's x angle; values above zero tilt the view down
    /// onto the target.
    /// </summary>
    public float modify_x = 10f;
    /// <summary>
    /// Extra yaw in degrees added to the target's y angle, swinging the camera around it.
    /// </summary>
    public float modify_y = 0;
    public static SmoothFollow_C instance;
    /// <summary>
    /// Offset added to oldDistance to get the distance that both placement methods aim for.
    /// </summary>
    public float modify_distance = 0f;
    /// <summary>
    /// Baseline distance recorded in Start once distance is chosen.
    /// </summary>
    float oldDistance = 0f;
    Camera camera;

    // Use this for initialization
    void Start()
	{
        // Needs a Camera on the same GameObject; without one GetComponent returns null and the
        // next line throws.
        camera = gameObject.GetComponent<Camera>();
        camera.farClipPlane = 100;
        camera.fieldOfView = 50;
        instance = this;
        mTransform = gameObject.transform;
        // target must be set before InitDistance, which reads the target's name.
        target = UI_Game.instance.helicopter.transform;

        InitDistance();
        distance = 30;
        oldDistance = distance;
        // These angles stay for any level that the switch in InitPos has no case for, such as
        // level 4.
        modify_x = 41;
        modify_y = 48;
        // InitPos must run before InitCameraPos so the first placement already uses the level's
        // angles.
        InitPos();
        InitCameraPos();
        // With this at zero, every Lerp in LateUpdate gets t = 0 and returns its first argument,
        // so the camera keeps the pitch, yaw and distance from InitCameraPos and only follows the
        // target's position; raising it brings back easing toward modify_x, modify_y and
        // modify_distance.
        rotationDamping = 0f;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (!target)
            return;

        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y+modify_y;
        float wantedHeight = target.position.y + height;

        // Current yaw read from the camera; LerpAngle below eases it toward wantedRotationAngle
        // along the shorter way round 360 degrees, so 350 to 10 passes through 0. The pitch is
        // eased the same way inside the Quaternion.Euler call, with roll fixed at 0.
        float currentRotationAngle = mTransform.eulerAngles.y;
        float currentHeight = mTransform.position.y;
       
		// Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
        currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(Mathf.LerpAngle(mTransform.eulerAngles.x, target.eulerAngles.x + modify_x, rotationDamping * Time.deltaTime), currentRotationAngle, 0);
			

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
        mTransform.position = target.position;
        // Eases distance by rotationDamping*deltaTime each frame; with damping 3 at 0.02 s a
        // frame, t = 0.06 closes 6% of the gap, so 30 heading for 40 becomes 30.6.
        distance = Mathf.Lerp(distance, oldDistance + modify_distance, rotationDamping * Time.deltaTime);
        // Starts at the target and backs off along the rotation's forward axis, so with positive
        // pitch the camera ends above and behind the target; the LookAt after it faces the target,
        // which gives the same angles back to next frame's reads.
        mTransform.position -= currentRotation * Vector3.forward * distance;
			
		// Always look at the target
		mTransform.LookAt (target);
	}
    /// <summary>
    /// Places the camera in its final pose without easing pitch, yaw or distance, so the first
    /// rendered frame already shows the level's view; the math matches LateUpdate with each step
    /// taken in full.
    /// </summary>
    void InitCameraPos(){
        if (!target)
            return;

        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y + modify_y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = mTransform.eulerAngles.y;
        float currentHeight = mTransform.position.y;

        currentRotationAngle = wantedRotationAngle;

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(target.eulerAngles.x + modify_x, currentRotationAngle, 0);


        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        mTransform.position = target.position;
        // Sets distance straight to its wanted value, unlike the Lerp in LateUpdate.
        distance = oldDistance + modify_distance;
        mTransform.position -= currentRotation * Vector3.forward * distance;

        // Always look at the target
        mTransform.LookAt(target);
    }
    /// <summary>
    /// Chooses pitch and yaw offsets for MyGameManager's curLevel. Several levels share one case,
    /// like 3 and 6 or 103 to 105, and levels with no case keep the values Start set just before
    /// the call.
    /// </summary>
    void InitPos() {
        switch (MyGameManager.GetInstance().curLevel)
        {
            case 1:
                modify_x = 35;
                modify_y = -31;
                break;
            case 2:
                modify_x = 29;
                modify_y = -19;
                break;
            case 3:
            case 6:
                modify_x = 43;
                modify_y = -21;
                break;
            case 5:
                modify_x = 58;
                modify_y = 92;
                break;
            case 7:
                modify_x = 28;
                modify_y = 118;
                break;
            case 8:
                modify_x = 40;
                modify_y = 118;
                break;
            case 9:
                modify_x = 51;
                modify_y = 60;
                break;
            case 10:
                modify_x = 57;
                modify_y = 41;
                break;
            case 11:
                modify_x = 74;
                modify_y = 1;
                break;
            case 12:
                modify_x = 58;
                modify_y = 68;
                break;
            case 13:
                modify_x = 73;
                modify_y = 29;
                break;
            case 14:
                modify_x = 53;
                modify_y = -32;
                break;
            case 15:
                modify_x = 80;
                modify_y = -1;
                break;
            case 16:
                modify_x = 51;
                modify_y = -38;
                break;
            case 17:
                modify_x = 52;
                modify_y = 35;
                break;
            case 18:
                modify_x = 58;
                modify_y = 43;
                break;
            case 19:
                modify_x = 53;
                modify_y = 31;
                break;
            case 25:
                modify_x = 75;
                modify_y = 48;
                break;
            case 27:
                modify_x = 59;
                modify_y = 15;
                break;
            case 28:
                modify_x = 56;
                modify_y = -14;
                break;
            case 30:
                modify_x = 50;
                modify_y = 36;
                break;
            case 31:
                modify_x = 57;
                modify_y = -42;
                break;
            case 34:
                modify_x = 52;
                modify_y = -47;
                break;
            case 35:
                modify_x = 46;
                modify_y = 33;
                break;
            case 37:
                modify_x = 64.2f;
                modify_y = -71.5f;
                break;
            case 39:
                modify_x = 41;
                modify_y = 17;
                break;
            case 40:
                modify_x = 52;
                modify_y = 36;
                break;
            case 41:
                modify_x = 65;
                modify_y = 38;
                break;
            case 42:
            case 43:
                modify_x = 63;
                modify_y = -22;
                break;
            case 45:
                modify_x = 39;
                modify_y = 92;
                break;
            case 46:
                modify_x = 45;
                modify_y = -23;
                break;
            case 47:
                modify_x = 50;
                modify_y = 19;
                break;
            case 48:
                modify_x = 76;
                modify_y = 1;
                break;
            case 49:
                modify_x = 73;
                modify_y = -42;
                break;
            case 50:
                modify_x = 62;
                modify_y = 21;
                break;
            case 56:
                modify_x = 78;
                modify_y = -23;
                break;
            case 57:
                modify_x = 51;
                modify_y = 27;
                break;
            case 58:
                modify_x = 69;
                modify_y = -38;
                break;
            case 59:
                modify_x = 59;
                modify_y = -39;
                break;
            case 61:
                modify_x = 61;
                modify_y = -14;
                break;
            case 62:
                modify_x = 67;
                modify_y = 59;
                break;
            case 65:
                modify_x = 67;
                modify_y = 7.6f;
                break;
            case 68:
                modify_x = 59;
                modify_y = 19;
                break;
            case 69:
                modify_x = 80;
                modify_y = -146;
                break;
            case 72:
                modify_x = 52;
                modify_y = -51;
                break;
            case 76:
                modify_x = 52;
                modify_y = -21;
                break; 
            case 77:
                modify_x = 50;
                modify_y = 5;
                break;
            case 78:
                modify_x = 43;
                modify_y = 23;
                break;
             case 79:
                modify_x = 80;
                modify_y = 66;
                break;
            case 80:
                modify_x = 59;
                modify_y = 27;
                break;
            case 81:
                modify_x = 56;
                modify_y = 24;
                break;
            case 82:
                modify_x = 69;
                modify_y = -60;
                break;
            case 83:
                modify_x = 53;
                modify_y = -30;
                break;
            case 84:
                modify_x = 60;
                modify_y = -39;
                break;
            case 85:
            case 86:
                modify_x = 58;
                modify_y = -30;
                break;
            case 87:
                modify_x = 72;
                modify_y = 48;
                break;
            case 89:
                modify_x = 80;
                modify_y = 38;
                break;
            case 90:
                modify_x = 80;
                modify_y = -10;
                break;
            case 94:
            case 95:
                modify_x = 56;
                modify_y = 20;
                break;
            case 97:
                modify_x = 51;
                modify_y = 27;
                break;
            case 100:
                modify_x = 59;
                modify_y = -39;
                break;
            case 102:
                modify_x = 75;
                modify_y = 30;
                break;
            case 103:
            case 104:
            case 105:
                modify_x = 67;
                modify_y = 12;
                break;
        }
    }
    /// <summary>
    /// Takes the model number from the last two characters of the target's name, e.g. a name ending
    /// in 07 gives 7 and distance 14. int.Parse throws if those characters are not digits, and
    /// Substring throws on names shorter than two characters; numbers with an empty case or no case
    /// keep the current distance.
    /// </summary>
    void InitDistance()
    {
        if (target)
        {
           int modelid = int.Parse(target.name.Substring(target.name.Length - 2));
            Debug.Log(modelid);
            switch (modelid)
            {
                case 1:
                    break;
                case 2:
                    distance = 12;
                   
                    break;
                case 3:
                    distance = 14;
                    break;
                case 4:
                    distance = 25;
                    break;
                case 5:
                    distance = 25;
                    break;
                case 6:
                    distance = 14;
                    break;
                case 7:
                    distance = 14;
                    break;
                case 8:
                    distance = 14;
                    break;
                case 9:
                    distance = 15;
                    break;
                case 10:
                    distance = 15;
                    break;
                case 11:
                    distance = 14;
                    break;
                case 12:
                    break;
                case 13:
                    distance = 15;
                    break;
                case 14:
                    distance = 18;
                    break;
                case 15:
                    distance = 18;
                    break;
                case 16:
                    break;
                case 17:
                    break;
                case 18:
                    distance = 20;
                    break;
                case 19:
                    distance = 19;
                    break;
                case 20:
                    break;
            }
        }

    }
   
}
