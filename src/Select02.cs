/*
 * Car carousel. Start lines the fiveCars up 12.8 world units apart along x, shrinks every car
 * except the saved "fiveCar" choice to zero scale, and remembers that car. FadeIn and FadeOut
 * tween the remembered car's child sprite between transparent and oldColor, which is white.
 * MoveLeft and MoveRight slide this object by one 12.8-unit slot with a relative tween.
 */
using UnityEngine;

public class Select02 : MonoBehaviour
{
        private int carIndex = 0;

        private Color oldColor = Color.white;

        public GameObject[] fiveCars;

        private GameObject curFiveCar;

        private int fiveCarCount = 0;

        private int curFiveCarIndex = 0;

	// Use this for initialization
	void Start () 
	{
	        fiveCarCount = fiveCars.Length;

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
                // Both fades do nothing when fiveCars is empty, since curFiveCar is then never
                // set.
                if(fiveCarCount > 0)
	        {
		        curFiveCar.GetComponentInChildren<tk2dSprite>().color = new Color(
		        oldColor.r, oldColor.g, oldColor.b, 0.0f);

		        Holoville.HOTween.HOTween.To(
		                curFiveCar.GetComponentInChildren<tk2dSprite>(), 1.0f,
		                new Holoville.HOTween.TweenParms().Prop("color", oldColor));
	        }
        }

        public void FadeOut()
        {
                if(fiveCarCount > 0)
	        {
		        Holoville.HOTween.HOTween.To(
		        curFiveCar.GetComponentInChildren<tk2dSprite>(), 1.0f,
		        new Holoville.HOTween.TweenParms().Prop("color", new Color(
		        oldColor.r, oldColor.g, oldColor.b, 0.0f)));
	        }
        }

        

        private void InitFiveCars()
        {
                if(fiveCarCount <= 0)
	        {
	                return;
	        }

	        if(!PlayerPrefs.HasKey("fiveCar"))
	        {
	                PlayerPrefs.SetInt("fiveCar", 1);
	        }

	        // This local shadows the field of the same name; the field is assigned from it at the
	        // end.
	        int curFiveCarIndex = PlayerPrefs.GetInt("fiveCar", 1);

	        for(int i = 0; i < fiveCarCount; i++)
	        {
	                // World positions are used, so car i sits at x = 12.8 * i; the third car, for
	                // example, is at 25.6.
	                fiveCars[i].transform.position = new Vector3(12.8f * i, 0.0f, 0.0f);

	                if(i != curFiveCarIndex - 1)
	                {
	                        fiveCars[i].transform.localScale = Vector3.zero;
	                }
	        }

	        curFiveCar = fiveCars[curFiveCarIndex - 1];

	        this.curFiveCarIndex = curFiveCarIndex;
        }

        private void MoveLeft()
        {
                // The true argument makes the target relative, so each call shifts the object 12.8
                // units from wherever it is. Nothing here limits movement to the first or last
                // car.
                Holoville.HOTween.HOTween.To(transform, 1.0f,
                        new Holoville.HOTween.TweenParms().Prop("position",
                        new Vector3(-12.8f, 0.0f, 0.0f), true).OnComplete(MoveComplete));
        }

        private void MoveRight()
        {
                Holoville.HOTween.HOTween.To(transform, 1.0f,
                        new Holoville.HOTween.TweenParms().Prop("position",
                        new Vector3(12.8f, 0.0f, 0.0f), true).OnComplete(MoveComplete));
        }

        /// <summary>
        /// Completion callback for both moves; its body is empty.
        /// </summary>
        private void MoveComplete()
        {
                
        }
}
