/*
 * Logs "Update Instantiate" to the console on every frame while enabled. loadingPlayerPrefs is a
 * GameObject assigned in the inspector.
 */
using UnityEngine;

public class LoadingWidgetInstance : MonoBehaviour
{
        public GameObject loadingPlayerPrefs;

        private void Start()
        {
        }

        private void Update ()
        {
                Debug.Log("Update Instantiate");
        }
}
