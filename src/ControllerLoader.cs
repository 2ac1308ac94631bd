/*
 * Maps held keys to the drive flags of the jib and the shovels. R and F set the crane jib's dir to
 * -1 and 1, and T and G do the same for the shovels. Releasing any of these keys sets dir back to
 * 0 and clears isActive.
 */
using UnityEngine;

public class ControllerLoader : MonoBehaviour
{

    //升降铲吊臂
    public CraneJib craneJib;

    //升降铲铲子
    public Shovels shovels;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        //升降铲吊臂
        if (Input.GetKeyDown(KeyCode.R))
        {
            craneJib.dir = -1;
            craneJib.isActive = true;
        }
        // Releasing either key of a pair stops the part, even if the other key of that pair is
        // still held.
        if (Input.GetKeyUp(KeyCode.R))
        {
            craneJib.dir = 0;
            craneJib.isActive = false;
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            craneJib.dir = 1;
            craneJib.isActive = true;
        }
        if (Input.GetKeyUp(KeyCode.F))
        {
            craneJib.dir = 0;
            craneJib.isActive = false;
        }

        //升降铲铲子
        if (Input.GetKeyDown(KeyCode.T))
        {
            shovels.dir = -1;
            shovels.isActive = true;
        }
        if (Input.GetKeyUp(KeyCode.T))
        {
            shovels.dir = 0;
            shovels.isActive = false;
        }
        if (Input.GetKeyDown(KeyCode.G))
        {
            shovels.dir = 1;
            shovels.isActive = true;
        }
        if (Input.GetKeyUp(KeyCode.G))
        {
            shovels.dir = 0;
            shovels.isActive = false;
        }
    }
}
