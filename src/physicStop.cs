/*
 * Freezes the rigidbody while GameData.isStop is set, saving its linear and angular velocity, and
 * restores both when the pause ends.
 */
using UnityEngine;

public class physicStop : MonoBehaviour
{
		Vector3 saveVelocity;
		Vector3 saveAngleVelocity;
		bool hasSave;
		// Use this for initialization
		void Start ()
    {
		}
	
		// Update is called once per frame
		void Update ()
    {
        if (GameData.isStop == true && hasSave == false)
        {
            // hasSave makes the save run once per pause rather than every frame.
            hasSave = true;
            saveVelocity = GetComponent<Rigidbody>().velocity;
            saveAngleVelocity = GetComponent<Rigidbody>().angularVelocity;
            GetComponent<Rigidbody>().isKinematic = true;
        }
        if (GameData.isStop == false && hasSave == true)
        {
            // Kinematic is cleared before the velocities are restored, so they act on a dynamic
            // body.
            GetComponent<Rigidbody>().isKinematic = false;
            hasSave = false;
            GetComponent<Rigidbody>().velocity = saveVelocity;
            GetComponent<Rigidbody>().angularVelocity = saveAngleVelocity;
        }
		}
		void FixUpdate ()
    {
		}
}
