/*
 * Sets the view of a follow camera. Each PressBtn01 to PressBtn05 writes a preset angle and
 * distance into the shared SmoothFollow_C.instance and keeps the object tagged "ChangeCamera"
 * active, while PressBtn06 deactivates that object. Start must run first because it caches the
 * tagged object that ActiveFirstCamere toggles. The handlers are private and nothing in this class
 * calls them.
 */
using UnityEngine;

public class ChangeViewBtns : MonoBehaviour
{

        private GameObject changeCamere;

	// Use this for initialization
	void Start () 
	{
	        // FindGameObjectWithTag finds only active objects, so the tagged object must be active
	        // when Start runs; otherwise changeCamere is null and every later SetActive call
	        // throws.
	        changeCamere = GameObject.FindGameObjectWithTag("ChangeCamera");


	        changeCamere.SetActive(true);
	}

        
        /// <summary>
        /// The five presets differ only in the values written: this one sets modify_x 80, modify_y
        /// 0 and distance 0, and the others use x 40 or 10, y 0, 180, 90 or -90, and distance 1 or
        /// 2.
        /// </summary>
        private void PressBtn01()
        {
                SmoothFollow_C.instance.modify_y = 0;
                SmoothFollow_C.instance.modify_x = 80;
                ActiveFirstCamere(false);
                SmoothFollow_C.instance.modify_distance = 0;
        }

        private void PressBtn02()
        {
                SmoothFollow_C.instance.modify_y = 0;
                SmoothFollow_C.instance.modify_x = 40;
                ActiveFirstCamere(false);
                SmoothFollow_C.instance.modify_distance = 1;
        }

        private void PressBtn03()
        {
                SmoothFollow_C.instance.modify_y = 180;
                SmoothFollow_C.instance.modify_x = 10;
                ActiveFirstCamere(false);
                SmoothFollow_C.instance.modify_distance = 2;
        }

        private void PressBtn04()
        {
                SmoothFollow_C.instance.modify_y = 90;
                SmoothFollow_C.instance.modify_x = 10;
                ActiveFirstCamere(false);
                SmoothFollow_C.instance.modify_distance = 2;
        }

        private void PressBtn05()
        {
                SmoothFollow_C.instance.modify_y = -90;
                SmoothFollow_C.instance.modify_x = 10;
                ActiveFirstCamere(false);
                SmoothFollow_C.instance.modify_distance = 2;
        }

        private void PressBtn06()
        {
                ActiveFirstCamere(true);
        }

        /// <summary>
        /// The flag is inverted: true deactivates the tagged object and false activates it. So the
        /// five presets show it and PressBtn06 hides it.
        /// </summary>
        private void ActiveFirstCamere(bool flag)
        {
                changeCamere.SetActive((!flag));
        }
}
