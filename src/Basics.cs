/*
 * Starts two endless yoyo tweens that move cubeA and cubeB by (-2, 2, 0) relative over one second,
 * one through the shortcut form and one through the generic getter/setter form.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour
{
    public Transform cubeA, cubeB;

    // Use this for initialization
    void Start()
    {
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly );
        cubeA.DOMove(new Vector3(-2, 2, 0.0f), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0.0f), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
