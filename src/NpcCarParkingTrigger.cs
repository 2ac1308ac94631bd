/*
 * Starts its linked parking NPC car when a collider enters whose root object has a Rigidbody and
 * is on the PlayerCar layer.
 */
using UnityEngine;

public class NpcCarParkingTrigger : MonoBehaviour
{
    public NpcCarAI npcCar;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("NpcCarParkingTrigger : - > " + other.transform.root.gameObject.layer + "  -> root "+LayerMask.NameToLayer("PlayerCar"));
        // The root is checked, so any child collider of the player car counts.
        if (other.transform.root.gameObject.GetComponent<Rigidbody>() != null && other.transform.root.gameObject.layer == LayerMask.NameToLayer("PlayerCar"))
        {
            Debug.Log("Start Parking Npc Action ");
            npcCar.StartParkingNpc();
        }
    }
}
