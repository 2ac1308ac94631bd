/*
 * Drives the sweeper's work cycle with HOTween tweens chained through OnComplete callbacks. Test01
 * starts a run: it switches camera, schedules the drive and wheel spin, and calls Work, which
 * extends the telescopic shafts, lowers the shafts and then spins the brush plates. When the drive
 * ends, NotWork raises the shafts and stops the spinning tweens. NotWorkItem01 then retracts the
 * telescopic shafts. NotWorkItem02 returns control and either advances the arrow to the next
 * target or shows the win object.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class SweepCar : MonoBehaviour {

	//扫地车的零件
	public Transform shaft_R;	//圆柱体
	public Transform telescopicShaft_R;//伸缩杆
	public Transform sweepPlate_1R; //刷板01
	public Transform sweepPlate_2R;	//刷板02

	public Transform shaft_L;	//圆柱体
	public Transform telescopicShaft_L;	//伸缩杆
	public Transform sweepPlate_1L;	//刷板01
	public Transform sweepPlate_2L;	//刷板02

	public Transform light; //灯
	public GameObject winObj;	//胜利对象
	public Transform[] wheels;	//轮子
	public Transform plate_l_003; //大刷盘
	public Transform plate_r_003; //大刷盘
	public MeshRenderer[] lights;	//定位的红灯

	public float  outSpeed = 1f;	//小杆子伸缩时间
	public float  downSpeed = 1f;	//大杆子伸缩时间
	public float rotateSpeed = 0.2f;//大刷盘转动时间

	/// <summary>
	/// Both fields are only ever written here.
	/// </summary>
	bool isWork = false;//扫地车是否开始工作
	float pastTime = 0;	//已经过去的时间

	// Use this for initialization
	void Start () {

		// Starts the positioning lights gray; Work later blinks them toward white.
		for(int i = 0;i < lights.Length;i++)
		{
			lights[i].material.color =Color.gray;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Work()
	{
		// The two shaft tweens are relative, so each call adds -0.5 or +0.5 on local x.
		// NotWorkItem01 applies the opposite offsets to restore them. Only the right shaft's tween
		// chains on, so both tweens must share outSpeed to finish together.
		isWork = true;
		pastTime = 0.5f;
		
		//先=========================
		HOTween.To(telescopicShaft_L,outSpeed,new TweenParms().Prop("localPosition",new Vector3(-0.5f,0.0f,0.0f),true));
		//后=======================
		HOTween.To(telescopicShaft_R,outSpeed,new TweenParms().Prop("localPosition",new Vector3(0.5f,0.0f,0.0f),true)
		           .OnComplete(WorkItem01));
		for(int i = 0;i < lights.Length;i++)
		{
			// A 0.2 second yoyo that never ends; it runs until NotWorkItem02 kills it.
			HOTween.To(lights[i].material,0.2f,new TweenParms().Prop("color",Color.white,true).Loops(-1,LoopType.Yoyo));
		}
	}

	/// <summary>
	/// Second step: lowers both shafts by 0.15 on local y, then chains to WorkItem02.
	/// </summary>
	void WorkItem01()
	{
		//先====================
		HOTween.To(shaft_L,downSpeed,new TweenParms().Prop("localPosition",new Vector3(0.0f,-0.15f,0.0f),true));
		//后===============
		HOTween.To(shaft_R,downSpeed,new TweenParms().Prop("localPosition",new Vector3(0.0f,-0.15f,0.0f),true)
		           .OnComplete(WorkItem02));
	}

	void WorkItem02()
	{
		// Each plate turns a relative 180 degrees per rotateSpeed seconds, with endless
		// incremental loops and linear easing. With the default 0.2 that is 900 degrees per
		// second.
		HOTween.To(sweepPlate_1R,rotateSpeed,new TweenParms().Prop("localRotation",new Vector3(0.0f,0.0f,180.0f),true)
		           .Loops(-1,LoopType.Incremental)
		           .Ease(EaseType.Linear));
		
		HOTween.To(sweepPlate_2R,rotateSpeed,new TweenParms().Prop("localRotation",new Vector3(0.0f,0.0f,180.0f),true)
		           .Loops(-1,LoopType.Incremental)
		           .Ease(EaseType.Linear));
		
		HOTween.To(sweepPlate_1L,rotateSpeed,new TweenParms().Prop("localRotation",new Vector3(0.0f,0.0f,180.0f),true)
		           .Loops(-1,LoopType.Incremental)
		           .Ease(EaseType.Linear));
		
		HOTween.To(sweepPlate_2L,rotateSpeed,new TweenParms().Prop("localRotation",new Vector3(0.0f,0.0f,180.0f),true)
		           .Loops(-1,LoopType.Incremental)
		           .Ease(EaseType.Linear));

		//大刷盘
		HOTween.To(plate_l_003,rotateSpeed,new TweenParms().Prop("localRotation",new Vector3(0.0f,0.0f,180.0f),true)
		           .Loops(-1,LoopType.Incremental)
		           .Ease(EaseType.Linear));
		
		HOTween.To(plate_r_003,rotateSpeed,new TweenParms().Prop("localRotation",new Vector3(0.0f,0.0f,180.0f),true)
		           .Loops(-1,LoopType.Incremental)
		           .Ease(EaseType.Linear));
	}


	//扫地车回归未工作状态
	public void NotWork()
	{
		//先执行=====================
		HOTween.To(shaft_L,downSpeed,new TweenParms().Prop("localPosition",new Vector3(0.0f,0.15f,0.0f),true));
		//后执行===============
		HOTween.To(shaft_R,downSpeed,new TweenParms().Prop("localPosition",new Vector3(0.0f,0.15f,0.0f),true)
		           .OnComplete(NotWorkItem01));

		// The spin tweens never end by themselves, so they are killed here. The wheel tweens from
		// Test01 are killed as well.
		if (HOTween.IsTweening(sweepPlate_1R))
		{
			HOTween.Kill(sweepPlate_1R);
		}

		if(HOTween.IsTweening(sweepPlate_2R))
		{
			HOTween.Kill(sweepPlate_2R);
		}

		if(HOTween.IsTweening(sweepPlate_1L))
		{
			HOTween.Kill(sweepPlate_1L);
		}

		if(HOTween.IsTweening(sweepPlate_2L))
		{
			HOTween.Kill(sweepPlate_2L);
		}

		if(HOTween.IsTweening(plate_l_003))
		{
			HOTween.Kill(plate_l_003);
		}

		if(HOTween.IsTweening(plate_r_003))
		{
			HOTween.Kill(plate_r_003);
		}
		
		for(int i =0,length = wheels.Length;i <length;i++)
		{
			if(HOTween.IsTweening(wheels[i]))
			{
				HOTween.Kill(wheels[i]);
			}
		}
	}

	/// <summary>
	/// Retracts the telescopic shafts by the reverse of Work's offsets, then chains to the final
	/// reset.
	/// </summary>
	void NotWorkItem01()
	{
		HOTween.To(telescopicShaft_L,outSpeed,new TweenParms().Prop("localPosition",new Vector3(0.5f,0.0f,0.0f),true));
		
		HOTween.To(telescopicShaft_R,outSpeed,new TweenParms().Prop("localPosition",new Vector3(-0.5f,0.0f,0.0f),true)
		           .OnComplete(NotWorkItem02));
	}

	void NotWorkItem02()
	{	

		//可操控扫地车
		isWork = false;
		// Control is handed back before the win check, so it is re-enabled even when the run ends
		// in a win.
		MyGameManager.GetInstance().isCanControll = true;
		for(int i =0 ;i< lights.Length;i++)
		{
			HOTween.Kill(lights[i].material);
		}

		// When the last target is reached, the win is shown and the arrow is not moved.
		if(MyGameManager.GetInstance().targetIndex >= MyGameManager.GetInstance().targetCount)
		{
			ShowWin02();
			return;
		}

		MyGameManager.GetInstance().targetIndex++;
		// The arrow index is one below targetIndex. For example, targetIndex 1 becomes 2 and
		// targets[1] is selected.
		Arrow.instanse.target = Arrow.instanse.targets[MyGameManager.GetInstance().targetIndex - 1];
		UI_Game.instance.sf.ChangeCameraByName(UI_Game.instance.oldCameraName);
		Arrow.instanse.target.parent.localScale = Vector3.one;
	}

	public void Test01(Transform parent,float forwardDist, float sideDist)
	{
		
		UI_Game.instance.sf.ChangeCameraByName("Camera2");
		// The delay equals the time to extend and then lower the shafts. The car therefore starts
		// moving as the plates start spinning. The move is relative: forwardDist along the
		// parent's forward plus sideDist on world x, over 15 seconds. When it completes, NotWork
		// is called.
		HOTween.To(transform,15,new TweenParms().Prop("position",parent.forward.normalized * forwardDist + new Vector3(sideDist,0.0f,0.0f),true)
		           .UpdateType(UpdateType.FixedUpdate)
		           .OnComplete(NotWork)
		           .Delay(outSpeed + downSpeed));
		// This rotation is absolute rather than relative. It keeps the car's own x and z angles
		// and takes the parent's yaw.
		HOTween.To(transform,3,new TweenParms().Prop("rotation",new Vector3(transform.rotation.eulerAngles.x,
		                                                                    parent.rotation.eulerAngles.y,transform.rotation.eulerAngles.z))
		           .UpdateType(UpdateType.FixedUpdate)
		           .Delay(outSpeed + downSpeed));
		            
		           
		for(int i =0 ,length= wheels.Length;i < length;i++)
		{
			// Each wheel turns a relative -180 degrees per second forever, until NotWork kills it.
			HOTween.To(wheels[i],1,new TweenParms().Prop("localRotation",new Vector3(0.0f,-180.0f,0.0f),true)
			           .Loops(-1,LoopType.Incremental)
			           .Ease(EaseType.Linear)
			           .Delay(outSpeed + downSpeed));
		}
		
		Work();
	}

	void ShowWin02()
	{
		MySoundManager.GetInstance().StopBgm();

		Instantiate(winObj);

		MySoundManager.GetInstance().PlaySound("win");
	}

}
