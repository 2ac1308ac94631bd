/*
 * Stores lists of local positions, scales and angles as Vector3, with no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapsCtrl : MonoBehaviour {

    public List<Vector3> localPosition = new List<Vector3>();
    public List<Vector3> localScale = new List<Vector3>();
    public List<Vector3> localAngle = new List<Vector3>();
}
