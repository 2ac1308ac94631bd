/*
 * Animates a loading bar. Start plays the "Dot" animation and places the stripe at x -1.18 with an
 * x scale of 0.05. Each frame while the car's local x is below 0.93, the car moves 2 units per
 * second, the stripe moves 1.01 units per second and the stripe's x scale grows by about 0.8225
 * per second. Once the car passes 0.93, all movement stops.
 */
using UnityEngine;

public class LoadingWidgetControl : MonoBehaviour
{
        public tk2dSprite car;

        public tk2dSprite LoadingStripe;

        public tk2dSpriteAnimator animation1;

        private float scaleX = 0.05f;

        private void Start()
        {
                animation1.GetComponent<tk2dSpriteAnimator>().Play("Dot");
                LoadingStripe.transform.localScale = new Vector3(scaleX, 1.0f, 1.0f);

                LoadingStripe.transform.localPosition = new Vector3(-1.18f,
                        LoadingStripe.transform.localPosition.y, LoadingStripe.transform.localPosition.z);
        }

        private void Update ()
        {
                // Every step is multiplied by deltaTime, so speed does not depend on frame rate;
                // at 60 fps the car advances about 0.033 units per frame.
                if(car.transform.localPosition.x < 0.93f)
	        {
                        car.transform.Translate(2.0f * Time.deltaTime, 0.0f, 0.0f);

                        LoadingStripe.transform.Translate(1.01f * Time.deltaTime, 0.0f, 0.0f);

                        scaleX += 0.82249993f * Time.deltaTime;

                        LoadingStripe.transform.localScale = new Vector3(scaleX, 1.0f, 1.0f);
	        }
	        else
	        {
	        
	        }
        }
}
