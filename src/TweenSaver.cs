/*
 * Only holds a UITween reference, assignable in the Inspector.
 */
using UnityEngine;
using DG.Tweening;

public class TweenSaver : MonoBehaviour
{
    public UITween tween;
}
