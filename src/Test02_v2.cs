/*
 * Overrides UpadateAi from Test01_v2 to log this class's name instead.
 */
using UnityEngine;

public class Test02_v2 : Test01_v2 {

    public override void UpadateAi()
    {
        Debug.Log("Test02_v2UpadateAi");
    }
}
