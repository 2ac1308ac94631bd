/*
 * Spins its object forever around local X with a linear one-second tween to 180 degrees.
 * Incremental loops add another 180 degrees each time, giving about 180 degrees per second.
 */
using UnityEngine;

public class RotateWheel : MonoBehaviour
{
        public float speed = 1.0f;
        
        private void Start()
        {
                Holoville.HOTween.HOTween.To(gameObject.transform, 1.0f,
                new Holoville.HOTween.TweenParms().Prop("localRotation", new Vector3(180.0f, 0.0f, 0.0f)).
                Loops(-1, Holoville.HOTween.LoopType.Incremental).Ease(Holoville.HOTween.EaseType.Linear));
        
        }
}
