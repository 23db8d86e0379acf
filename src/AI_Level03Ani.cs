/*
 * Moves a character along a named iTween path at even speed and scripts the level ending from how
 * far along it is. Start resamples the path into balancePoint points spaced equally by length.
 * Each frame then advances pathPosition, applies gravity against a floor found by raycast, and
 * places and turns the character on the resampled path. Past fixed fractions of the path it slows
 * and restarts the run, reparents girlPosition, and jumps off the floor. It then swaps the waves
 * and loads the Result scene.
 */
using UnityEngine;

public class AI_Level03Ani : MonoBehaviour {
	
	public string		m_PathName = "";
	public GameObject	blackPlane;
	public Vector3[]	m_Waypoints;
	public Vector3[]	m_UniLenPath;
	 private Vector3[]	m_CurrentPath ;
	public float		m_Speed ;
	private float		m_PathLen;
	public int balancePoint;
	

	
	public GameObject camera;
	
	//---------掉落
	private float	  pathPosition = 5.0f ;
	public float		gravity = 2.8f;							//重力
	public float		jumpForce = 0.85f;						//跳躍力（數字越大跳越高），1~0
	private float		ymove;
	bool moving;

	
	public enum Direction { Forward, Reverse };
	
	private float 		pathPercent = 0;
	public float        percentage=0;
	Direction 		characterDirection = Direction.Forward;
	//底下為鍵盤用
	private float 		lookAheadAmount = 0.01f;
	private float 		speed = 0.2f;
	private float		ySpeed = 0;
	//-------------尋找地面
	private Vector3 	floorPosition;							//跳的Y
	public Transform  	girlPosition;
	private RaycastHit 	hit;
	int layerMask = 1 << 11;			//floor圖層 
	//---------人物
	public Transform	character;								//model路徑 
	public GameObject	player;
	public GameObject	player2;
	
	private Vector3		coordinateOnPath;           //座標
	private Vector3		lookTarget;					//旋轉方向
	public GameObject crabfighter;
	bool isjump;
	
	bool ismove=true;
	bool pause=true;
	bool pause2=true;
	bool pause3=true;
	
	public static uint jumpState=0;
	
	bool playAni;
	public GameObject trail;

	
	//動畫
	public GameObject waveOld;
	public GameObject waveNew;
	public GameObject Ani;
	
	void Start (){
		Invoke("black",0.5f);
		Application.targetFrameRate = 30;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;	
		//得到動態數值
		m_CurrentPath = iTweenPath.GetPath(m_PathName);		
		m_Waypoints=m_CurrentPath;
		m_UniLenPath = new Vector3[balancePoint];		
		m_PathLen = iTween.PathLength(m_Waypoints);//路徑長度
		

		float imax = balancePoint-1f;;

		// For example, balancePoint 11 gives imax 10, so a path 50 long gives movelen 5 and target
		// lengths 5, 10, 15 and so on.
		float movelen = m_PathLen / imax;//要移動的長度＝總長度／移動幾次(每次移動都要相同的長度
		float nextlen = movelen;//爲了移動，把目前長度放到下一次
		//得到第一個點的座標
		Vector3 prev = m_Waypoints[0];
		m_UniLenPath[0] = prev;
		
		//取得2~n點轉成Vector3 並取得各點之距
		Vector3 next = Vector3.zero;
		float curlen = 0;
		int uniIndex = 1;


		// The path is sampled 9,999 times. Each time the running length passes the next target
		// length, that sample is stored, so each point lies just past its target. The last slot is
		// then set to the real endpoint.
		for (int i = 1; i < 10000; ++i)
		{
			next = iTween.PointOnPath(m_Waypoints, i / 9999f);
			curlen += Vector3.Distance(prev, next);
			if (curlen > nextlen)
			{
				m_UniLenPath[uniIndex++] = next;
				nextlen += movelen;
			}
			
			prev = next;
		}//跑10000次取值

		//最後在放入最後的座標
		m_UniLenPath[m_UniLenPath.Length - 1] = m_Waypoints[m_Waypoints.Length - 1];
	}
	// Update is called once per frame
	void Update ()
	{ 
		if(ismove){
		DetectKeysAndMove();
		FindFloorAndRotation();	
			}
		
		// Past 60% of the path this runs once. Clearing pause shrinks speed by 8% per frame. One
		// second later the ending animation plays, and at seven seconds run resets speed to 0.01
		// and grows it 10% per frame until it reaches 0.2.
		if(pathPercent>0.6f)
		{
			if(pause2)
			{
				pause=false;
				if(playAni==false)
				{
				Invoke("ChangePlayerAnimation",1f);
				Invoke("run",7f);
				pause2=false;
				 playAni=true;
			   }
			}
		}
		
		if(pause==false)
		{
			speed=speed*0.92f;	
		}
		if(pause3==false)
		{
			if(speed<0.2f)
			{
			 speed=speed*1.1f;	
			}
		}
		
		if(pathPercent>0.75f)
		{
			girlPosition.parent = transform;//人物變成父物件
			
		}
		
		// Past 83% this runs once. Lowering floorPosition by 10 lets the player fall below the old
		// ground. Movement stops after 1 s and the Result scene loads after 5 s.
		if(pathPercent>0.83f)
		{
			if(!isjump)
			{
				isjump=true;
				jump();
			  	Invoke("changeMove",1f);
			 	Invoke("load",5f);
				Invoke("AniStart",0.5f);
				Destroy(trail,0.1f);
				floorPosition = new Vector3(floorPosition.x, floorPosition.y-10f, floorPosition.z);
			}
		}
	
	}
	void load()
	{
		AI_ScoreSystem.SaveRecord();
		Application.LoadLevel("Result");	
		
	}
	void run()
	{
		speed=0.01f;
		pause=true;
		pause3=false;
	}
	
	
	
	void ChangePlayerAnimation()
	{
		player.animation.CrossFade("Level03Ending",0.5f);
		player.animation.CrossFadeQueued("Run",0.5f);
	}
	void AniStart()
	{
		
	Ani.animation.CrossFade("Level03Take02",0.5f);
	Instantiate(waveNew,new Vector3(42.28347f,-3f,-18.82294f),Quaternion.Euler(0, 0, 0));
		Destroy(waveOld);
	}
	void changeMove()
	{
		ismove=false;
	}
	void black()
	{
		iTween.ColorTo (blackPlane, iTween.Hash ("a", 0, "time", 2f));
	}
	
	//能偵測鍵盤，讓 player1  讓 char 角色走到圓心～
	void DetectKeysAndMove ()
	{
		characterDirection = Direction.Forward;
		
		if (AI_GUIpauseMenu.isPause==false) {
			pathPosition += Time.deltaTime * speed;
		} else {
			pathPosition=pathPosition;
		}
		

		if(Input.GetKeyDown(KeyCode.W))
		{
			if(jumpState==0)
			{
				jump();
			}
		}
		
		if(Physics.Raycast(new Vector3(player.transform.position.x,player.transform.position.y + 2, player.transform.position.z), -Vector3.up, out hit, 10, layerMask))
		{
			floorPosition = hit.point;
		}
		
		ySpeed += gravity;
		// ySpeed grows by gravity every frame and is scaled by deltaTime only when applied. A jump
		// subtracts jumpForce from ySpeed, and landing below floorPosition zeroes it and resets
		// jumpState.
		ymove = player.transform.position.y- ySpeed*Time.deltaTime;
		player.transform.position = new Vector3(player.transform.position.x, ymove, player.transform.position.z);
		

		if(player.transform.position.y < floorPosition.y)
		{
			ySpeed=0;
			jumpState = 0;
			player.transform.position = new Vector3(player.transform.position.x, floorPosition.y, player.transform.position.z);
		}
	}
	
	
	void FindFloorAndRotation()
	{
		// For example, 5.62 gives 0.62, so the path repeats after each whole unit of pathPosition.
		pathPercent = pathPosition % 1.0f;  //%ex: 7 % 3 = 1 
		coordinateOnPath = iTween.PointOnPath(m_UniLenPath, pathPercent );
		
		// Near either end, where the look-ahead point would leave 0–1, the character keeps its
		// last heading.
		if (pathPercent - lookAheadAmount >= 0f && pathPercent + lookAheadAmount <= 1f) 
			{
			if (characterDirection == Direction.Forward)
				lookTarget = iTween.PointOnPath(m_UniLenPath, pathPercent + lookAheadAmount);
			else
				lookTarget = iTween.PointOnPath(m_UniLenPath, pathPercent - lookAheadAmount);
			
			character.LookAt(lookTarget);
			character.eulerAngles = new Vector3(0, character.eulerAngles.y, 0);
		}
		
		// The path sets only x and z. The height comes from the gravity-driven player.
		character.position = new Vector3(coordinateOnPath.x, player.transform.position.y, coordinateOnPath.z);
	}
	
	void jump()
	{
		ySpeed-=jumpForce;
		Debug.Log(ySpeed);
		player.animation.CrossFade("Jump",0.1f);
		player.animation.CrossFadeQueued("Run",0.1f);
		jumpState = 1;
	}
}
