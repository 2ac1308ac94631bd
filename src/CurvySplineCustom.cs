/*
 * Finds the Curvy spline control point nearest a painted position and keeps it, its transform and
 * the distance in public fields.
 */
using UnityEngine;
using FluffyUnderware.Curvy;


/// <summary>
/// 用于确定绘制点作用
/// </summary>
[DisallowMultipleComponent]
public class CurvySplineCustom : MonoBehaviour
{
    public CurvySpline targetCurvySpline;
    public CurvySplineSegment nearstPoint;
    public float minDistance;
    public Vector3 distanceVector3;

    //绘制点的位置
    public Vector3 paintedPosition = new Vector3(-10000000, 0, 0);

    public Transform temptransform;

    
    /// <summary>
    /// 确定绘制点的距离最近的 曲线顶点
    /// </summary>
    public void CheckNearestPoint()
    {
        // Starting at float.MaxValue lets the first point win; with no control points nearstPoint
        // stays null while temptransform keeps its old value.
        minDistance = float.MaxValue;
        nearstPoint = null;
        for (int i = 0; i < targetCurvySpline.ControlPoints.Count; i++)
        {
            distanceVector3 = targetCurvySpline.ControlPoints[i].Position - paintedPosition;

            if (distanceVector3.magnitude < minDistance)
            {

                minDistance = distanceVector3.magnitude;
                nearstPoint = targetCurvySpline.ControlPoints[i];
                temptransform = nearstPoint.transform;
            }  
        }
    }

    public void Reset()
    {
         // Unity calls Reset when the component is added or reset, linking the spline on this
         // object.
         targetCurvySpline = gameObject.GetComponent<CurvySpline>();
    }
}
