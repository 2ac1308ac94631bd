/*
 * Cycles three light objects, keeping one active at a time. Start doubles every configured
 * duration and the start offset, then shows the light at currentLightIndex for its duration plus
 * the offset. For example, times {3,1,4}, offset 1 and index 1 give durations {6,2,8} and a first
 * phase of 2+2=4 seconds. Update counts down and steps through indices 0, 1, 2.
 */
using UnityEngine;

public class TrafficLightControl : MonoBehaviour {

	public GameObject[] lights; // 红绿灯对象
	public int[] lightTimes;			//各灯持续时间 0 1 2
	public float lightLeftTime;		//当前灯的剩余时间
	public int currentLightIndex = 1;	//当前灯
	public float initTimeOffset;	//开始游戏时延迟

	public bool RedLightState
	{
		get
		{
			// Index 0 is the red light.
			if(currentLightIndex == 0)	//红灯
			{
				return true;
			}
			return false;
		}
	}

	
	// Use this for initialization
	void Start () {
	
		// Assumes lights holds at least three entries.
		for(int i = 0 ;i< 3 ;i++)
		{
			lights[i].SetActive(false);
		}

		for(int i =0 ;i < lightTimes.Length;i++)
		{
			lightTimes[i] = lightTimes[i] * 2;
		}
		initTimeOffset = initTimeOffset * 2;
		lightLeftTime = lightTimes[currentLightIndex] + initTimeOffset;

		lights[currentLightIndex].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
		lightLeftTime -= Time.deltaTime;

		if(lightLeftTime < 0)
		{
			lights[currentLightIndex].SetActive(false);

			currentLightIndex ++;			//0 1 2
			currentLightIndex = currentLightIndex%3;
			// Later phases get no offset.
			lightLeftTime = lightTimes[currentLightIndex];

			lights[currentLightIndex].SetActive(true);
		}

	}


}
