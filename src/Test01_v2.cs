/*
 * Base class whose virtual UpadateAi logs its own name; subclasses override it.
 */
using UnityEngine;

public class Test01_v2 : MonoBehaviour {

    public virtual void UpadateAi()

    {
        Debug.Log("Test01_v2UpadateAi");
    }
}
