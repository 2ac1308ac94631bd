/*
 * Builds one looping DOTween sequence on target: it rises while rotating, then flattens Y, with a
 * relative X move inserted at 0 lasting Duration(), which is 2 s here because Join adds no time.
 */
using UnityEngine;
using DG.Tweening;

// https://github.com/Demigiant/dotween/wiki/Sequences
public class Sequences : MonoBehaviour
{

    public Transform target;
    // Use this for initialization
    void Start()
    {
        // 创建动画序列
        Sequence mySequence = DOTween.Sequence();
        // 添加动作
        mySequence.Append(target.DOMoveY(2, 1));
        mySequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        mySequence.Append(target.DOScaleY(0.2f, 1));
        mySequence.Insert(0, target.DOMoveX(4, mySequence.Duration()).SetRelative());
        // 设置循环次数与循环类型
        mySequence.SetLoops(4, LoopType.Yoyo);

    }

}
