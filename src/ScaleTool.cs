/*
 * Starts a HOTween scale animation on its own transform toward targetScale.
 * TimeScaleIndependentUpdate keeps it running while Time.timeScale is 0. isRandom takes priority
 * over isLoop: it loops forever after a random 1 to 3 second delay. Otherwise isLoop loops forever
 * after dalayTime, and with both off a single pass runs. The default Yoyo loop type pulses between
 * the starting scale and the target.
 */
using UnityEngine;
using Holoville.HOTween;

public class ScaleTool : MonoBehaviour 
{
	public Vector3 targetScale = new Vector3(1.05f, 0.95f, 1.0f);

	public float durationTime = 0.8f;

	private Transform mTransform;

	public EaseType easeType;

	public float dalayTime = 0.0f;

        public bool isRandom = false;

        public bool isLoop = true;

        public LoopType loopType = LoopType.Yoyo;

	void Awake () 
	{
		// Awake caches the transform so Start, which runs later, can use it.
		mTransform = gameObject.transform;
	}

        void Start()
	{
		if(isRandom)
		{
		        HOTween.To(mTransform, durationTime, 
                        new TweenParms().Prop("localScale", targetScale).Loops(-1, loopType).Ease(easeType).Delay(Random.Range(1.0f,3.0f))
                        .UpdateType(UpdateType.TimeScaleIndependentUpdate));
		}
		else if(isLoop)
		{
		        HOTween.To(mTransform, durationTime, 
                        new TweenParms().Prop("localScale", targetScale).Loops(-1, loopType).Ease(easeType).Delay(dalayTime).UpdateType(UpdateType.TimeScaleIndependentUpdate));
		}
		else
		{
		        HOTween.To(mTransform, durationTime, 
                        new TweenParms().Prop("localScale", targetScale).Ease(easeType).Delay(dalayTime).UpdateType(UpdateType.TimeScaleIndependentUpdate));
		}
	}

	/// <summary>
	/// Runs one pass after a fresh random 1 to 3 second delay and schedules itself again on
	/// completion, so once called it repeats indefinitely.
	/// </summary>
	private void Scale02()
	{
	        HOTween.To(mTransform, durationTime, 
                        new TweenParms().Prop("localScale", targetScale).Ease(easeType).Delay(UnityEngine.Random.Range(1.0f,3.0f)).UpdateType(UpdateType.TimeScaleIndependentUpdate).
                        OnComplete(Scale02));
	}
}
