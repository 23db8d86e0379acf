/*
 * Runs one level scene: an opening camera cutscene built from a chain of timed Invoke calls and
 * iTween moves, then a lane runner in which the character node orbits the world origin while
 * swipes, keys and taps switch among three lanes, jump or attack. Awake schedules gameStart at
 * 17.6 s, and Update runs pause handling, input, lane easing, scoring and life recovery only after
 * gameStart sets gstart. Score, combo and life are static fields of AI_ScoreSystem, and the lane,
 * ending flag and jump state are static here, so other scripts read and set them. Once ending is
 * set, Update hands control to Level06ending, which moves the camera along a path and loads
 * Level07 asynchronously.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AI_Level06 : MonoBehaviour {
	public GameObject animationCamera;
	public GameObject animationCameraMother;
	public GameObject animationCameraLookAt;
	/// <summary>
	/// While this is true, Update aims the cutscene camera at its look-at target every frame.
	/// </summary>
	private bool animationPlay=true;
	public GameObject SplashWaves;
	public GameObject SplashWaterAnimation;
	public GameObject sound;
	public GameObject sound2;
	public GameObject sound3;
	/// <summary>
	/// Handle returned by LoadLevelAsync, which Level07Loading yields on.
	/// </summary>
	private AsyncOperation level07;
	public GameObject cutSceneObj;
	public GameObject loading;
	
	//自由移動狀態
	private bool gstart=false;
	
	//結束狀態
	public static bool ending=false;
	
	//狀態儲存 
	public static int state=2;//女孩狀態1左2中3右
	/// <summary>
	/// Set when this script pauses bgm for the pause menu, so BackgroundPause resumes only music
	/// that it paused itself.
	/// </summary>
	private bool pauseState=false;
	public AudioSource bgm;

    //療癒值
    private int oldlife = 3;
	/// <summary>
	/// Which multiple of 25 combos grants the next life: 1 waits for combo 25, 2 waits for combo
	/// 50.
	/// </summary>
	private int lifeRecoverState = 1;

	//跳躍專用變數
	private float ySpeed = 0.0f;
	/// <summary>
	/// Height of the last floor hit from the downward raycast; it stays at the origin until the
	/// first hit.
	/// </summary>
	private Vector3 floorPosition;
	public float gravity = 2.8f;
	public float jumpForce = 0.85f;
	public GameObject player;
	private RaycastHit hit;
	/// <summary>
	/// 0 while grounded and 1 from a jump until landing; it blocks a second jump and mouse-click
	/// attacks.
	/// </summary>
	public static uint jumpState = 0;
	
	//角色專用旋轉公式
	public Transform character;
	private float angle = -58.125f;
	
	//物件定位公式
	public Transform girlPosition;
	
	//劍對象
	public GameObject weapon;
	/// <summary>
	/// Restricts the floor raycast to physics layer 11.
	/// </summary>
	private int layerMask = 1 << 11;
	
	//溅水物件公式
	public GameObject SplashDown;
	public GameObject SplashStep;
	/// <summary>
	/// Becomes 1 after the first splash at floorTrigger, so that splash spawns once.
	/// </summary>
	public static int Splash=0;
	
	//最後camera的定位點
	public GameObject cameraLookAt;
	public GameObject Mcamera;
	
	//手勢控制
	private Vector2 gestrue;
	/// <summary>
	/// dx and dy are the mouse position at press, dx2 and dy2 the position at release; their
	/// difference is the swipe vector in gestrue.
	/// </summary>
	private float dx,dx2,dy,dy2;
	
	//結束相關參數
	public Transform[] cameraPath;
	/// <summary>
	/// Progress along cameraPath, advanced by Level06ending; passing 0.9 starts the fade and the
	/// load.
	/// </summary>
	public float cameraPercent=0;
	public GameObject WhitePlane;
	/// <summary>
	/// Makes the fade and the loading coroutine start once.
	/// </summary>
	private bool level07start=false;
	/// <summary>
	/// Makes EndingJumP get scheduled once.
	/// </summary>
	private bool isAniJump=false;

    //扣血效果
    public GameObject hurtplane;
    private GameObject newplane;

    public GameObject GUICamera;
	
	//療癒值設定
	public GameObject newlife;
	private GameObject templife;
	public GameObject lifeMother;
	
	//物件專用陣列
	public static GameObject[] child;
	/// <summary>
	/// Objects tagged sandyfloor, which rendercheck turns on and off by distance.
	/// </summary>
	private GameObject[] world;
	public GameObject lifeobj;//療癒值物件
	
	//示範用物件
	public GameObject squid;
	void Awake() {
		//開場攝影機
		Invoke("cutScene",0.5f);
		//開場攝影機回來
		Invoke("cutSceneFinish",1.5f);
		animationPlay=true;
		// The cutscene chain started in Start reaches CameraDestory at about 17.7 s (3.3 + 4 + 0.9
		// + 2 + 0.8 + 2.2 + 2 + 2.5), so free play starts around the camera handover.
		Invoke("gameStart",17.6f);
		Application.targetFrameRate=30;
		// Pause, ending and the lane are static, so they keep values from a previous scene and must
		// be reset here.
		AI_GUIpauseMenu.isPause=false;
		ending=false;
		state=2;
		// Held paused until gameStart plays it.
		if(bgm.isPlaying){
			bgm.Pause();
		}
	}
	// Use this for initialization
	void Start () {
		// Stores level 6 under the PlayerPrefs key "Current".
		PlayerPrefs.SetInt("Current",6);//儲存Level
		AI_Level06Squid.squidState=4;//一開始角色的狀態
		SetScoreZero();
		lifeInit();
		// GetObject fills world and child, so it has to run before setDeactive, which reads both.
		GetObject();
        setDeactive();

		Invoke("SplashWaterAnimationStart",0.4f);
		Invoke("PlaySound",1.35f);
		Invoke("StartAnimation",3.3f);

		// Distance culling starts at 16 s and then repeats once per second.
		InvokeRepeating("rendercheck",16,1);
	}
	// Update is called once per frame
	void Update () {
		// The L key toggles the life display.
		if(Input.GetKeyDown(KeyCode.L))
			lifeobj.SetActive(!lifeobj.activeSelf);
		
		
		// The main camera always faces cameraLookAt, which Level06ending moves to follow the
		// player.
		Mcamera.transform.LookAt(cameraLookAt.transform.position);
		if(animationPlay){
			animationCamera.transform.LookAt(animationCameraLookAt.transform.position);
		}
		//====================================
		//最後一幕啟動
		//====================================
		if(Input.GetKey(KeyCode.G))
			ending=true;
		if(ending)
			Level06ending();
		//====================================
		//自由移動時啟動
		//====================================
		if(gstart&&!ending){
			// The sword shows only while an attack clip plays, so it is hidden again once Run
			// takes over.
			if(player.animation.IsPlaying("Run")){
				weapon.SetActive(false);
			}
			BackgroundPause();
			DetectKeysAndMove();
			Player();
			ScoreSystem();
			lifeRecover();//生命救援系統
		}
	}
	void SplashWaterAnimationStart(){
		SplashWaterAnimation.SetActive(true);
	}
	void StartAnimation(){
		// Raises the camera locally to y 10, z -20 over 4 s; CameraXshake is invoked as the move
		// ends.
		iTween.MoveTo(animationCamera,iTween.Hash("y",10,"z",-20.0f,"islocal",true,"time",4f,"easetype",iTween.EaseType.linear));
		Invoke("CameraXshake",4f);
	}
	void PlaySound(){
		sound.SetActive(true);
	}
	void CameraXshake(){
		//===============
		//Based Animation
		//===============
		iTween.MoveTo(SplashWaves,iTween.Hash("y",0,"islocal",true,"time",1.5f));
		
		//===============
		//Custom Animation
		//===============
		iTween.MoveTo(animationCamera,iTween.Hash("y",10,"z",0f,"islocal",true,"time",1f));
		// The shake runs on the parent, so it stacks with the child camera's own move.
		iTween.ShakePosition (animationCameraMother,iTween.Hash("z",6,"islocal",true,"time",1f));
		sound2.SetActive(true);
		Invoke("Cameramove",0.9f);
	}
	void Cameramove(){
		//===============
		//Custom Animation
		//===============
		iTween.MoveTo(animationCamera,iTween.Hash("y",10,"z",-70f,"islocal",true,"time",3f,"easetype",iTween.EaseType.easeOutQuad));
		Invoke("CameraDummyMove",2f);
	}
	void CameraDummyMove(){
		//===============
		//Custom Animation
		//===============
		iTween.MoveTo(animationCameraLookAt,iTween.Hash("x",190,"y",14,"z",80f,"time",1f,"easetype",iTween.EaseType.easeOutQuad));
		Invoke("CameraDummyMove2",0.8f);
	}
	void CameraDummyMove2(){
		//===============
		//Based Animation
		//===============
		sound3.SetActive(true);
		//===============
		//Custom Animation
		//===============
		iTween.MoveTo(animationCameraLookAt,iTween.Hash("x",120,"y",14,"z",5f,"time",3f,"easetype",iTween.EaseType.linear));
		Destroy(SplashWaterAnimation);
		Invoke("CameraDummyMove3",2.2f);
	}
	void CameraDummyMove3(){
		//===============
		//Custom Animation
		//===============
		iTween.MoveTo(animationCameraLookAt,iTween.Hash("x",157.6286,"y",14,"z",41.5374f,"time",1f,"easetype",iTween.EaseType.easeInQuad));
		Invoke("CameraDummyMove4",2f);
	}
	void CameraDummyMove4(){
		//===============
		//Based Animation
		//===============
		Mcamera.SetActive(true);
		
		//===============
		//Custom Animation
		//===============
		
		iTween.MoveTo(animationCamera,iTween.Hash("position",Mcamera.transform.position,"time",2f,"easetype",iTween.EaseType.easeInQuad));
		// The cutscene camera and its look-at point glide over 2 s to the main camera's position
		// and target.
		iTween.MoveTo(animationCameraLookAt,iTween.Hash("position",cameraLookAt.transform.position,"time",2f,"easetype",iTween.EaseType.easeInQuad));
		Invoke("CameraDestory",2.5f);
	}
	void CameraDestory(){
		// Update stops aiming at animationCameraLookAt before that object is destroyed.
		animationPlay=false;
		Destroy(animationCameraMother);
		Destroy(animationCameraLookAt);
	}
	void jump(){
		
		// ySpeed is subtracted from y each frame, so a negative value lifts the player. At 30 fps
		// gravity adds about 0.093 per frame, so a 0.85 kick rises for about 9 frames.
		ySpeed -= jumpForce;
		player.animation.CrossFade("Jump",0.05f);
		player.animation.CrossFadeQueued("Run",0.05f);
		jumpState = 1;
		
	}
	void BackgroundPause(){
		if(AI_GUIpauseMenu.isPause){
			bgm.Pause();
			pauseState=true;
		}
		// Resumes only music that the branch above paused.
		if(!AI_GUIpauseMenu.isPause && !bgm.isPlaying && pauseState){
			bgm.Play();
			pauseState=false;
		}
	}
	void DetectKeysAndMove() {
		
		//===============
		//上下左右移動
		//===============
		//Z key for the Up function of the phone
		if (Input.GetKeyDown (KeyCode.Z)) {
			// The Z key lifts the character node 100 units.
			character.position = new Vector3 (character.position.x, character.position.y + 100, character.position.z);
		}	
		//===============
		//背景移動
		//===============
		if(!AI_GUIpauseMenu.isPause){
			// Orbits the world Y axis at -6.6667 degrees per second, so one full circle takes
			// about 54 s.
			character.RotateAround (Vector3.zero, Vector3.up, -6.6667f * Time.deltaTime);
		}
		if(AI_GUIpauseMenu.isPause){
			character.RotateAround (Vector3.zero, Vector3.up, 0 * Time.deltaTime/3f);
		}
		//===============
		//攻擊動作
		//===============
		if(Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android && Input.GetMouseButtonUp(0)  && jumpState==0 && (Mathf.Abs(Input.mousePosition.x-dx)<5 && Mathf.Abs(Input.mousePosition.y-dy)<5)){			
			player.animation.CrossFade("Attack",0.001f);
			player.animation.CrossFadeQueued("Run",0.001f);			
			if(player.animation.IsPlaying("Attack")){
				weapon.SetActive(true);
			}		
		}
		// On phones every new first touch attacks, with no tap test.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android ){
			if(Input.touchCount>0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					player.animation.CrossFade("Attack",0.001f);
					player.animation.CrossFadeQueued("Run",0.001f);			
					if(player.animation.IsPlaying("Attack")){
						weapon.SetActive(true);
					}
				}
			}
		}
		//===============
		//手勢控制
		//===============
		if(Input.GetMouseButtonDown(0))	{
			dx=	Input.mousePosition.x;
			dy=	Input.mousePosition.y;
		}
		if(Input.GetMouseButtonUp(0)){
			dx2=	Input.mousePosition.x;
			dy2=	Input.mousePosition.y;
			gestrue.x=dx2-dx;
			gestrue.y=dy2-dy;
		}
		// A horizontal swipe of more than 120 px that is wider than it is tall moves one lane
		// left, clamped at lane 1. For example (-150, 40) takes lane 2 to lane 1.
		if(gestrue.x<-120 && Mathf.Abs(gestrue.y)<Mathf.Abs(gestrue.x)){
			player.animation.CrossFade("TurnL",0.08f);			
			if(state>1){
				state-=1;
			}
			player.animation.CrossFadeQueued("Run",0.2f);
			// Clearing the vector makes one swipe act once.
			gestrue=new Vector2(0,0);
		}
		if(gestrue.x>120 && Mathf.Abs(gestrue.y)<Mathf.Abs(gestrue.x)){
			player.animation.CrossFade("TurnR",0.08f);			
			if(state<3){
				state+=1;
			}
			player.animation.CrossFadeQueued("Run",0.2f);
			gestrue=new Vector2(0,0);
		}
		// Downward swipes are thrown away.
		if(gestrue.y<-120){
			gestrue=new Vector2(0,0);
		}
		// An upward swipe that is taller than it is wide jumps, but only when the player is
		// grounded.
		if(gestrue.y>120 && jumpState==0 && Mathf.Abs(gestrue.y)>Mathf.Abs(gestrue.x)){
			jump();
			gestrue=new Vector2(0,0);
		}
		//===============
		//跳躍動作
		//===============
		if (Input.GetKeyDown (KeyCode.W) && jumpState==0) {
			jump();
		}
		
		
		//===============
		//垂直攻擊
		//===============
		if (Input.GetKeyDown (KeyCode.S)) {
			player.animation.CrossFade(	"Attack",0.05f);
			player.animation.CrossFadeQueued("Run",0.05f);			
			if(player.animation.IsPlaying("Attack")){
				weapon.SetActive(true);
			}
		}
		//===============
		//垂直攻擊(滑鼠右鍵)
		//===============
		if(Input.GetMouseButtonUp(1)){
			player.animation.CrossFade("Attack_S",0.001f);
			player.animation.CrossFadeQueued("Run",0.001f);
			if(player.animation.IsPlaying("Attack_S")){
				weapon.SetActive(true);
			}
		}
		//===============
		//左控制鍵
		//===============
		if (Input.GetKeyDown ("left")) {
			player.animation.CrossFade(	"TurnL",0.08f);
			weapon.SetActive(false);
			if(state>1){
				state-=1;
			}
			player.animation.CrossFadeQueued("Run",0.2f);
		}
		//===============
		//右控制鍵
		//===============
		if (Input.GetKeyDown ("right")) {
			player.animation.CrossFade(	"TurnR",0.08f);
			weapon.SetActive(false);
			if(state<3){
				state+=1;
			}
			player.animation.CrossFadeQueued("Run",0.2f);
		}
		//===============
		//使用A S D左右移動(iPhone設定)
		//===============
		if (Input.GetKeyDown(KeyCode.A)) {
			player.animation.CrossFade(	"TurnL",0.08f);
			if(state>1){
				state-=1;
			}
			player.animation.CrossFadeQueued("Run",0.2f);
		}
		if (Input.GetKeyDown (KeyCode.D)) {
			player.animation.CrossFade(	"TurnR",0.08f);
			if(state<3){
				state+=1;
			}
			player.animation.CrossFadeQueued("Run",0.2f);
		}
		
		//===============
		//水花效果
		//===============
		if (Physics.Raycast (new Vector3(player.transform.position.x, player.transform.position.y+2, player.transform.position.z), -Vector3.up, out hit,50.0f,layerMask) && Time.frameCount % 2 == 0) {
			floorPosition =	hit.point;
			if(hit.collider.name == "floorTrigger" && Splash==0){
				Instantiate(SplashDown,new Vector3(player.transform.position.x,0.5f,player.transform.position.z),Quaternion.Euler(-90,0,0));
				Splash=1;
			}else if(jumpState==0 && Time.frameCount%15==0){
				Instantiate(SplashStep,new Vector3(player.transform.position.x,player.transform.position.y+0.5f,player.transform.position.z),Quaternion.Euler(0,0,0));
			}
		}
		// Apply gravity.
		ySpeed += gravity * Time.deltaTime;
		// Applies ySpeed as a drop in height.
		player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y - ySpeed, player.transform.position.z);
		
		// Landing snaps the player to the floor height and clears the jump.
		if (player.transform.position.y < floorPosition.y) {
			ySpeed = 0.0f;
			jumpState = 0;
			player.transform.position = new Vector3(player.transform.position.x, floorPosition.y, player.transform.position.z);
		}
	}
	void Player(){
		// Each frame moves the local x a fraction deltaTime*10 of the way to the lane's x (-9, 0
		// or 9). At 30 fps that is about a third of the remaining gap.
		switch (state){
		case 1:
			player.transform.localPosition=Vector3.Lerp(player.transform.localPosition,new Vector3(-9f,player.transform.localPosition.y,0),Time.deltaTime*10);
			break;
		case 2:
			player.transform.localPosition=Vector3.Lerp(player.transform.localPosition,new Vector3(0f,player.transform.localPosition.y,0),Time.deltaTime*10);
			break;
		case 3:
			player.transform.localPosition=Vector3.Lerp(player.transform.localPosition,new Vector3(9f,player.transform.localPosition.y,0),Time.deltaTime*10);
			break;
		default:
			break;
		}
	}
	void ScoreSystem(){
		AI_ScoreSystem.Tally(1.43f);
		// Comparing with oldlife spawns one hurt overlay per life lost, placed 5 units in front of
		// the GUI camera and parented to it.
		if(AI_ScoreSystem.life<oldlife){
			newplane = Instantiate(hurtplane, new Vector3(GUICamera.transform.position.x,GUICamera.transform.position.y,GUICamera.transform.position.z+5), hurtplane.transform.rotation) as GameObject;
			newplane.transform.parent=GUICamera.transform;
            oldlife = AI_ScoreSystem.life;
		}
		if(AI_ScoreSystem.life==0){
			Application.LoadLevel("Result");
		}
	}
	void SetScoreZero(){
		AI_ScoreSystem.score=0;
		AI_ScoreSystem.combo=0;
		AI_ScoreSystem.maxcombo=0;
		AI_ScoreSystem.notescore=0;
		AI_ScoreSystem.hitscore=0;
		AI_ScoreSystem.notecount=0;
		AI_ScoreSystem.hitcount=0;
		AI_ScoreSystem.reach=0;
		// The starting life of 3 matches the three icons built by lifeInit.
		AI_ScoreSystem.life=3;
		AI_ScoreSystem.notesum=0;
	}
	private void lifeRecover(){
		// At combo 0 the quotient is 0, which never matches, so no life is granted. At combo 25
		// with state 1 a life is added and state moves to 2, waiting for combo 50.
		if(AI_ScoreSystem.combo%25==0 && lifeRecoverState == AI_ScoreSystem.combo/25){
			AI_ScoreSystem.life++;
			oldlife=AI_ScoreSystem.life;
			lifeRecoverState++;
			// Above 5 the life is capped at 5 and no icon is added, but the milestone is still
			// used up.
			if(AI_ScoreSystem.life>5){
				AI_ScoreSystem.life=5;
				oldlife=5;
			}else {
				templife=Instantiate(newlife) as GameObject;
				templife.transform.parent=lifeMother.transform;
				templife.transform.localPosition=new Vector3(0.8f,0.65f,0f);
				templife.name="life"+AI_ScoreSystem.life;
				// The new icon slides to x = 1.8 - 0.3*life, for example 0.6 at life 4, continuing
				// the row at 1.5, 1.2 and 0.9.
				iTween.MoveTo(templife,iTween.Hash("x",1.8f-0.3f*AI_ScoreSystem.life,"y",-0.8f,"time",2f,"easetype",iTween.EaseType.easeInExpo,"islocal",true));
			}
		}
		// A combo back at 1 means the chain restarted, so the milestone goes back to 25.
		if(AI_ScoreSystem.combo==1){
			lifeRecoverState=1;
		}
	}
	private void lifeInit(){
		float temp=1.5f;
		// Builds icons life1 to life3 at local x 1.5, 1.2 and 0.9.
		for(int i=1;i<4;i++){
			templife=Instantiate(newlife) as GameObject;
			templife.transform.parent=lifeMother.transform;
			templife.transform.localPosition=new Vector3(temp,-0.8f,0f);
			templife.name="life"+i;
			temp-=0.3f;
		}
	}
	private void gameStart(){
		bgm.Play();
		gstart=true;
	}
	private void GetObject(){
		world=GameObject.FindGameObjectsWithTag("sandyfloor");
		// Sized from AI_Level06NoteCreater.notecount, which therefore has to be set before Start.
		child=new GameObject[AI_Level06NoteCreater.notecount];
		for(int i=0;i<AI_Level06NoteCreater.notecount;i++){
			child[i]=GameObject.Find("Notes/"+i);
		}
		AI_ScoreSystem.notesum=AI_Level06NoteCreater.notecount;
	}
	private void setDeactive(){
		for(int j=0;j<world.Length;j++){
			world[j].SetActive(false);
		}
		for(int i=0;i<AI_Level06NoteCreater.notecount;i++){
			child[i].SetActive(false);
		}
	}
	private void rendercheck(){
		//物件抽離
		for(int i=0;i<AI_Level06NoteCreater.notecount;i++){
			// A squared distance of 10000 is 100 units. Notes named "space" are never switched,
			// and a distance exactly at the limit leaves the object as it is.
			if((Camera.mainCamera.transform.position-child[i].transform.position).sqrMagnitude>10000 && child[i].name!="space"){
				child[i].SetActive(false);
			}else if((Camera.mainCamera.transform.position-child[i].transform.position).sqrMagnitude<10000 && child[i].name!="space"){
				child[i].SetActive(true);
			}
		}
		//場景抽離
		for(int j=0;j<world.Length;j++){
			// 7500 squared is about 86.6 units.
			if((Camera.mainCamera.transform.position-world[j].transform.position).sqrMagnitude>7500){
				world[j].SetActive(false);
			}else if((Camera.mainCamera.transform.position-world[j].transform.position).sqrMagnitude<7500){
				world[j].SetActive(true);
			}
		}
	}
	private void Level06ending(){
		// The look-at point follows a spot 2 units above the player.
		iTween.MoveUpdate(cameraLookAt,iTween.Hash("position",new Vector3(player.transform.position.x,player.transform.position.y+2,player.transform.position.z),"time",1f));
		iTween.PutOnPath(Mcamera,cameraPath,cameraPercent);
		character.RotateAround (Vector3.zero, Vector3.up, -3f*Time.deltaTime);
		if(!isAniJump){
			Invoke("EndingJumP",0.8f);
			isAniJump=true;
		}
		// Past the halfway point of the path, the player rises.
		if(cameraPercent>0.5){
			player.transform.Translate(0,5*Time.deltaTime,0);
			iTween.MoveUpdate(player,iTween.Hash("y",10,"islocal",true,"time",2));
		}
		// Advances 0.5 per second, so the path goes from 0 to 0.9 in about 1.8 s.
		if(cameraPercent<0.9f){
			cameraPercent+=0.5f*Time.deltaTime;
		}else if(cameraPercent>0.9f && !level07start){
			level07start=true;
			// The white plane fades in over 0.5 s, and the load begins 2 s later.
			iTween.ColorTo(WhitePlane,iTween.Hash("a",1f,"time",0.5f));
			StartCoroutine("Level07Loading");
		}
	}
	private void EndingJumP(){
		player.animation.CrossFade("AniJump",0.05f);
	}
	IEnumerator Level07Loading(){
		yield return new WaitForSeconds(2f);
		level07=Application.LoadLevelAsync("Level07");
		yield return level07;
	}
	private void cutScene(){
		iTween.ScaleTo(cutSceneObj,iTween.Hash("x",0.45,"y",0.45,"time",1,"easetype",iTween.EaseType.easeOutCubic));
	}
	private void cutSceneFinish(){
		// Scaling up to 350 then calls destoryObj on this object, with cutSceneObj as the
		// argument.
		iTween.ScaleTo(cutSceneObj,iTween.Hash("x",350,"y",350,"time",1,"easetype",iTween.EaseType.easeInCubic,
			"oncomplete", "destoryObj","onCompleteTarget",gameObject,"oncompleteparams",cutSceneObj));
		Destroy(loading);
	}
	private void destoryObj(GameObject obj){
		Destroy(obj);
	}
}
