/*
 * Feeds a per-layer cull distance table to the attached camera on start; DefaultData sets every
 * entry to the camera's far clip plane, and FreashData does so only for entries at or below zero.
 */
using UnityEngine;

public class CameraCullByDistanceWithLayer : MonoBehaviour {


    public string[] layerName = new string[32];
    public float[] cullDistance = new float[32];

	// Use this for initialization
	void Start () {
        gameObject.GetComponent<Camera>().layerCullDistances = cullDistance;
    }

    public void DefaultData()
    {
        for (int i = 0; i < cullDistance.Length; i++)
        {
            cullDistance[i] = gameObject.GetComponent<Camera>().farClipPlane;
        }
    }

    public void FreashData()
    {
        for (int i = 0; i < cullDistance.Length; i++)
        {
            if (cullDistance[i] <= 0)
            {
                cullDistance[i] = gameObject.GetComponent<Camera>().farClipPlane;
            }
        }
    }
}
