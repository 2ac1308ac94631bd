/*
 * Slides its object between two world positions with HOTween. Show moves it to x 4.53 over 0.4 s
 * after a 0.3 s delay, and Hide moves it to x 8.3 over 0.3 s. In both, y stays at 0 and z at -15.
 */
using UnityEngine;

public class LevelWindow : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

        public void Show()
        {
                Holoville.HOTween.HOTween.To(gameObject.transform, 0.4f,
                new Holoville.HOTween.TweenParms().Prop("position", new Vector3(4.53f, 0.0f, -15.0f)).Delay(0.3f));
        
        }

        public void Hide()
        {
                Holoville.HOTween.HOTween.To(gameObject.transform, 0.3f,
                new Holoville.HOTween.TweenParms().Prop("position", new Vector3(8.3f, 0.0f, -15.0f)));
        }
}
