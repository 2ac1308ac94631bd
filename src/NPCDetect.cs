/*
 * Counts colliders on the NPC layer currently inside this trigger; hasNpc rises on enter and falls
 * on exit, so zero means none.
 */
using UnityEngine;
using PromotSystem;

public class NPCDetect : MonoBehaviour {
    public int hasNpc;
	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (LayerMask.LayerToName(other.gameObject.layer)=="NPC")
        {
            hasNpc++;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (LayerMask.LayerToName(other.gameObject.layer) == "NPC")
        {
            hasNpc--;
        }
    }
}
