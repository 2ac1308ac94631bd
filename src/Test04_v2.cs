using UnityEngine;

public class Test04_v2 : MonoBehaviour {

    public Transform target;
    float aa;
    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        // Each frame it closes a deltaTime fraction of the remaining gap.
        transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime);

        // Climbs toward 100 at one unit per second.
        aa = Mathf.MoveTowards(aa, 100, Time.deltaTime);
	}
}
