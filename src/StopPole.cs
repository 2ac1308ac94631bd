/*
 * Swings this object's local rotation back and forth forever: UpTween waits 5 s and turns for 2 s,
 * then starts DownTween, which turns back the same way and starts UpTween again, so one full cycle
 * takes 14 s.
 */
using UnityEngine;
using Holoville.HOTween.Plugins;
using Holoville.HOTween;


public class StopPole : MonoBehaviour
{
    Transform mTransform;
    public bool isRotated;

    private void Awake()
    {
        mTransform = gameObject.transform;
    }
    void Start()
    {
        
        UpTween();
    }
    void UpTween()
    {
        // isRotated keeps z at 180 in both poses, so only y swings between 90 and 0; otherwise y
        // swings between -90 and 0.
        if (isRotated)
        {
            HOTween.To(mTransform, 2f, new TweenParms().Prop("localRotation", new Vector3(0,90,180)).OnComplete(DownTween).Delay(5));
        }
        else
        {
            HOTween.To(mTransform, 2f, new TweenParms().Prop("localRotation", new Vector3(0, -90, 0)).OnComplete(DownTween).Delay(5));
        }
    }
    void DownTween()
    {
        if (isRotated)
        {
            HOTween.To(mTransform, 2f, new TweenParms().Prop("localRotation", new Vector3(0, 0,180)).OnComplete(UpTween).Delay(5));
        }
        else
        {
            HOTween.To(mTransform, 2f, new TweenParms().Prop("localRotation", new Vector3(0, 0, 0)).OnComplete(UpTween).Delay(5));
        }
    }
}
