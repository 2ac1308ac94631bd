/*
 * Pins a character's hands to two scene transforms through Unity IK. Start hides any renderer on
 * those marker objects, and OnAnimatorIK, which Unity calls each frame when the layer's IK Pass is
 * on, applies the hand weights and goals while ikActive is true.
 */
using UnityEngine;

[RequireComponent (typeof (Animator))]

public class AnimatorIKControl : MonoBehaviour {

	public Animator animator;
	
	public bool ikActive = false;
	public Transform leftHandTransform = null;
	public Transform rightHandTransform = null;
	public float weight=1f;
	
	
	void Start () {
		// Both hand transforms are dereferenced here without a null check, so they must be
		// assigned before Start runs.
		if(rightHandTransform.gameObject.GetComponent<Renderer>()!=null){
			rightHandTransform.gameObject.GetComponent<Renderer>().enabled = false;
		}     
		if(leftHandTransform.gameObject.GetComponent<Renderer>()!=null){
			leftHandTransform.gameObject.GetComponent<Renderer>().enabled = false; 
		}
	}    

	void OnAnimatorIK() {
		
		if(ikActive){
			
			animator.SetIKPositionWeight(AvatarIKGoal.RightHand,weight);
			animator.SetIKRotationWeight(AvatarIKGoal.RightHand,weight);
			animator.SetIKPositionWeight(AvatarIKGoal.LeftHand,weight);
			animator.SetIKRotationWeight(AvatarIKGoal.LeftHand,weight); 
			
			if(rightHandTransform != null) {
				animator.SetIKPosition(AvatarIKGoal.RightHand,rightHandTransform.position);
				animator.SetIKRotation(AvatarIKGoal.RightHand,rightHandTransform.rotation);
			}
			
			if(leftHandTransform != null) {
				animator.SetIKPosition(AvatarIKGoal.LeftHand,leftHandTransform.position);
				animator.SetIKRotation(AvatarIKGoal.LeftHand,leftHandTransform.rotation);
			}
		}else{
			animator.SetIKPositionWeight(AvatarIKGoal.RightHand,0);
			animator.SetIKRotationWeight(AvatarIKGoal.RightHand,0);
		}
	}
}     
