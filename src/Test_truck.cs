using UnityEngine;

public class Test_truck : MonoBehaviour
{
	/************ MEMBERS ***********/
	public Material aa;
	public Vector2 materialOffset; // 오프셋 변수

	public float speed = 1; // 움직일 스피드

	/********** BUILT-IN METHODS ********/

	void Start()
	{
		//초기 오프셋을 0으로 초기화
		materialOffset = Vector2.zero;
		aa.mainTextureOffset = materialOffset;
	}

	/// <summary>
	/// Speed is in texture lengths per second.
	/// </summary>
	void Update()
	{
		//오프셋 시키기
		materialOffset.y += speed * Time.deltaTime;
		//오프셋 값이 1이 넘어간다면
		if (materialOffset.y >= 1)
		{
			//0으로 리셋
			materialOffset.y = 0;
		}

		aa.mainTextureOffset = materialOffset;
	}
}
