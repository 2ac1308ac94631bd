/*
 * Car slot on the selection screen. Start takes the two-digit suffix of the object name as
 * carIndex and dims its sprite unless the saved "level" value exceeds 5 * (carIndex - 1). For
 * example, slot 03 needs a level above 10. When fiveCars is filled, InitFiveCars publishes the
 * cars and the saved "fiveCar" choice to MyGameManager and hides every other car by alpha. FadeIn
 * and FadeOut then act on that car; otherwise they fade this slot's own sprite toward or away from
 * oldColor. Level.cs fades the cars through those shared values.
 */
using UnityEngine;

public class Select : MonoBehaviour
{
        private int carIndex = 0;

        private Color oldColor;

        public GameObject[] fiveCars;

        private int fiveCarsCount = 0;

        private GameObject curFiveCar;

	// Use this for initialization
	void Start () 
	{
	        carIndex = int.Parse(gameObject.name.Substring(gameObject.name.Length - 2));

	        // With no save the value is 0, so even slot 01 starts dimmed, because 0 > 0 is false.
	        if(PlayerPrefs.GetInt("level", 0) > 5 * (carIndex - 1))
	        {
	                oldColor = Color.white;
                        gameObject.GetComponentInChildren<tk2dSprite>().color = Color.white;
	        }
	        else
	        {
	                oldColor = new Color(0.23f, 0.23f, 0.23f, 0.65f);
                        gameObject.GetComponentInChildren<tk2dSprite>().color = new Color(0.23f, 0.23f, 0.23f, 0.65f);;
	        }

	        InitFiveCars();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

        /// <summary>
        /// 慢慢变正常
        /// </summary>
        public void FadeIn()
        {
                if(fiveCarsCount > 0)
	        {
	                // Setting alpha to 0 first makes the fade always start from invisible.
	                curFiveCar.GetComponent<tk2dSprite>().color= new Color(1.0f, 1.0f, 1.0f, 0.0f);

	                Holoville.HOTween.HOTween.To(curFiveCar.GetComponent<tk2dSprite>(), 1.0f,
	                        new Holoville.HOTween.TweenParms().Prop("color", Color.white));
	        }
	        else
	        {
	                // Keeps the slot's own dimmed or white tint and animates only alpha, so locked
	                // slots fade back to their dim colour.
	                gameObject.GetComponentInChildren<tk2dSprite>().color = new Color(
		        oldColor.r, oldColor.g, oldColor.b, 0.0f);
		        
		        Holoville.HOTween.HOTween.To(
		                gameObject.GetComponentInChildren<tk2dSprite>(), 1.0f,
		                new Holoville.HOTween.TweenParms().Prop("color", oldColor));
	        }
	                
        }

        public void FadeOut()
        {
                if(fiveCarsCount > 0)
	        {
	                Holoville.HOTween.HOTween.To(curFiveCar.GetComponent<tk2dSprite>(), 1.0f,
	                        new Holoville.HOTween.TweenParms().Prop("color", new Color(
		        1.0f, 1.0f, 1.0f, 0.0f)));
	        }
	        else
	        {
		        Holoville.HOTween.HOTween.To(
		        gameObject.GetComponentInChildren<tk2dSprite>(), 1.0f,
		        new Holoville.HOTween.TweenParms().Prop("color", new Color(
		        oldColor.r, oldColor.g, oldColor.b, 0.0f)));
	        }
        }

        

        private void InitFiveCars()
        {
                // fiveCars is assigned in the inspector. An empty array skips setup and leaves
                // curFiveCar unset, which is why both fades branch on fiveCarsCount.
                fiveCarsCount = fiveCars.Length;

                if(fiveCarsCount <= 0)
	        {
	                return;
	        }

	        MyGameManager.GetInstance().fiveCars = fiveCars;

	        // Writing the default 1 gives later reads, and Level's PlayerPrefs write, a key to
	        // agree on.
	        if(!PlayerPrefs.HasKey("fiveCar"))
	        {
	                PlayerPrefs.SetInt("fiveCar", 1);
	        }

	        // The value is 1-based, so saved 3 keeps fiveCars[2] visible; a value outside 1 to the
	        // array length throws at the lookup below.
	        int curFiveCarIndex = PlayerPrefs.GetInt("fiveCar", 1);

	        for(int i = 0; i < fiveCarsCount; i++)
	        {
	                if(i != curFiveCarIndex - 1)
	                {
	                        // Hidden cars stay at full scale with zero alpha, so Level's colour
	                        // tween to white can reveal them.
	                        fiveCars[i].GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	                }
	        }

	        curFiveCar = fiveCars[curFiveCarIndex - 1];

	        MyGameManager.GetInstance().curFiveCarIndex = curFiveCarIndex;
        }
}
