/*
 * Switches to the camera named Camera1, then sets the shovel and jib in motion to collect or dump
 * rubbish.
 */
using UnityEngine;

public class CollectOrOutRubbish : MonoBehaviour {
	public Shovels shovels;
	public CraneJib craneJib;
	[HideInInspector]
	public bool isCollectRubish;
	[HideInInspector]
	public bool isOutRubish;
	// Use this for initialization
	void Start () {
		isCollectRubish = false;
		isOutRubish = false;
	}

	public void CollectRubish (){
		UI_Game.instance.sf.ChangeCameraByName ("Camera1");
		shovels.dir = -1;
		craneJib.dir = -1;
		craneJib.isActive = true;
		shovels.isActive = true;
	}

	public void OutRubish (){
		UI_Game.instance.sf.ChangeCameraByName ("Camera1");
		// Dumping sets shovel direction 2 but leaves shovels.isActive as it is, and only dumping
		// raises isOutRubish.
		shovels.dir = 2;
		craneJib.dir = -1;
		craneJib.isActive = true;
		isOutRubish = true;
	}
}
