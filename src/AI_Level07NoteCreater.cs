/*
 * Builds Level07's chart when the scene loads by reading a 520-row CSV. For each row it casts a
 * ray down from the left, center or right emitter onto layer 11 and spawns an inactive note or
 * event object near the hit point, parented to the matching leg object. Column 3 chooses either a
 * note or a scene event, column 4 an attack, hide, ink or cross event, and column 5 a hands event;
 * columns 0 to 2 pick the lane of a note. Notes are numbered on from the score system's last note,
 * so a note's number minus oldcombo is its slot in AI_Level07.child; events go into
 * AI_Level07.Trigger in row order.
 */
using UnityEngine;

public class AI_Level07NoteCreater : MonoBehaviour {
	public TextAsset csv;//csv檔
	public GameObject C;//中間的發射器
	public GameObject R;//右邊的發射器
	public GameObject L;//左邊的發射器
	public GameObject legC;//中間發射到的腳
	public GameObject legR;//右邊發射到的腳
	public GameObject legL;//左邊發射到的腳
	public GameObject Attack1Trigger;//第一下
	public GameObject Attack2Trigger;//第二下
	public GameObject Attack3Trigger;//第三下
	public GameObject Turn2D;//轉2D
	public GameObject Turn3D;//轉3D
	public GameObject HideBoth;//隱藏兩邊
	public GameObject HideL;//隱藏左邊
	public GameObject HideR;//隱藏右邊
	public GameObject Ink;//噴墨
	public GameObject stucked1;//第一次墨水掃掉觸腳
	public GameObject stucked2;//第二次墨水掃掉觸腳
	public GameObject stucked3;//第三次墨水掃掉觸腳
	public GameObject Hands;//手掌
	public GameObject Cross;//十字
	public GameObject Loading;//Loading圖片
	//-----------------------------------------------
	public static int triggercount = 0;//trigger數量計算
	//-----------------------------------------------
	Vector3 tempVector;
	RaycastHit hit;
	/// <summary>
	/// Only colliders on that layer stop the raycasts in note(); a ray that finds nothing within
	/// 100 units spawns nothing for that row.
	/// </summary>
	int layerMask =2048;//2048是mask layer 11
	
	/// <summary>
	/// Set in Awake to one past AI_ScoreSystem.lastnote, so Level07's numbers continue from the
	/// notes before it; AI_noteForLevel07 subtracts it from a note's number to find the note's slot
	/// in AI_Level07.child.
	/// </summary>
	public static int oldcombo=0;//本關第一個音符的編號
	/// <summary>
	/// Counts every row whose type is note, including rows whose ray missed, so it serves both as
	/// the next note's index in child and as the offset added to oldcombo in the note's name.
	/// </summary>
	public static int notecount=0;//音符數量計算
	public Transform notes;//外層容器
	GameObject temp;
	int tempint;
	public GameObject noteCreate;//音符
	public GameObject noteCreateLR;//AED圖
	public Transform squidleg;//烏賊腳網
	/// <summary>
	/// Scratch arrays of 521 slots filled by note(); Awake copies only the used front part of each
	/// into AI_Level07.
	/// </summary>
	GameObject[] child;//生成音符's容器 
	GameObject[] Trigger;//生成trigger's容器
	/// <summary>
	/// Replaced by the result of CSVRead.Csvread in note(), which reads rows 0 to 519 and columns 0
	/// to 5, so the CSV must supply at least that many.
	/// </summary>
	public string[][] data= new string[521][];//讀取CSV檔資料
	/// <summary>
	/// Sets where along the hit-to-emitter line an object spawns: 0 puts it at the hit point, 1 at
	/// the emitter, and the default 2 as far beyond the emitter as the emitter is from the hit
	/// point.
	/// </summary>
	public float t=2;//音符距腳距離
	
	/// <summary>
	/// The order matters here: the counters are reset and oldcombo is taken before note() names any
	/// object, and the copy loops need the final counts from note(). For example, lastnote 49 gives
	/// oldcombo 50, and the third note row is then named "52,row" and stored at index 2.
	/// </summary>
	void Awake()
	{
		notecount=0;
		triggercount=0;//trigger數量計算數值初始化
		oldcombo=AI_ScoreSystem.lastnote+1;//本關第一個音符的編號
		note();//音符介紹函數
		// Sized to the exact count, so AI_Level07 gets no trailing empty slots; a slot for a note
		// row whose ray missed is still null.
		AI_Level07.child=new GameObject[notecount];
		for (int i=0;i<notecount;i++){
			AI_Level07.child[i]=child[i];
		}
		AI_Level07.Trigger=new GameObject[triggercount];
		for (int i=0;i<triggercount;i++){
			AI_Level07.Trigger[i]=Trigger[i];
		}
	}
	
	void Start () {
	}
	void Update () {
	}
	/// <summary>
	/// A row can give one column-3 result, which is either a note or an event since both read the
	/// same cell, plus one column-4 event and one column-5 event; these three are checked
	/// independently.
	/// </summary>
	void note()//音符介紹函數
	{
		data=CSVRead.Csvread(csv);
		// Trigger is never resized, so the CSV as a whole must hold no more than 521 events across
		// all rows.
		child=new GameObject[521];
		Trigger=new GameObject[521];
		for(int i=0;i<520;i++){//讀取csv檔
			//--------------------------------no trigger--------------------------------
			if(data[i][3]=="note"){//音符類型--發射後命中--
				// The lane columns are tested left, then center, then right, and the first one
				// equal to "1" wins, so a row marked in two lanes spawns only one note. Side notes
				// use noteCreateLR and center notes use noteCreate.
				if(data[i][0]=="1"){//左邊屬於-------
					if(Physics.Raycast(new Vector3(L.transform.position.x,L.transform.position.y,L.transform.position.z),-L.transform.up,out hit,100,layerMask)){
						tempVector=L.transform.position;
						// The spawn point is hit + (emitter − hit) × t. With the hit at (0,0,0),
						// the emitter at (0,5,0) and t at 2, the note appears at (0,10,0).
						temp=Instantiate(noteCreateLR,new Vector3(hit.point.x+(tempVector.x-hit.point.x)*t,hit.point.y+(tempVector.y-hit.point.y)*t,hit.point.z+(tempVector.z-hit.point.z)*t),L.transform.rotation) as GameObject;
						tempint=oldcombo+notecount;
						// The name is "number,row". Note scripts split it on the comma and parse
						// the first part as an int, so the number has to stay first.
						temp.name=tempint.ToString()+","+i;
						temp.transform.parent=legL.transform;
						// Spawned inactive; other code reaches it later through AI_Level07.child.
						temp.SetActive(false);
						child[notecount]=temp;
					}
				}else if(data[i][1]=="1"){//中間屬於-------
					if(Physics.Raycast(new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z),-C.transform.up,out hit,100,layerMask)){
						tempVector=C.transform.position;
						temp=Instantiate(noteCreate,new Vector3(hit.point.x+(tempVector.x-hit.point.x)*t,hit.point.y+(tempVector.y-hit.point.y)*t,hit.point.z+(tempVector.z-hit.point.z)*t),C.transform.rotation) as GameObject;
						tempint=oldcombo+notecount;
						temp.name=tempint.ToString()+","+i;
						temp.transform.parent=legC.transform;
						temp.SetActive(false);
						child[notecount]=temp;
					}
				}else if(data[i][2]=="1"){//右邊屬於-------
					if(Physics.Raycast(new Vector3(R.transform.position.x,R.transform.position.y,R.transform.position.z),-R.transform.up,out hit,100,layerMask)){
						tempVector=R.transform.position;
						temp=Instantiate(noteCreateLR,new Vector3(hit.point.x+(tempVector.x-hit.point.x)*t,hit.point.y+(tempVector.y-hit.point.y)*t,hit.point.z+(tempVector.z-hit.point.z)*t),R.transform.rotation) as GameObject;
						tempint=oldcombo+notecount;
						temp.name=tempint.ToString()+","+i;
						temp.transform.parent=legR.transform;
						temp.SetActive(false);
						child[notecount]=temp;
					}
				}
				// This sits outside the lane checks, so a note row advances the count even when no
				// lane is marked or the ray misses. That leaves the slot null but keeps every
				// later number in step with the order of note rows.
				notecount++;
			}
			//--------------------------------trigger--------------------------------
			if(data[i][3]=="turn2d"){//命中觸發--轉成2D
				if(Physics.Raycast(new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z),-C.transform.up,out hit,100,layerMask)){
					tempVector=C.transform.position;
					temp=Instantiate(Turn2D,new Vector3(hit.point.x+(tempVector.x-hit.point.x)*t,hit.point.y+(tempVector.y-hit.point.y)*t,hit.point.z+(tempVector.z-hit.point.z)*t),C.transform.rotation) as GameObject;
					temp.name="Turn2D,"+i;
					temp.transform.parent=legC.transform;
					temp.SetActive(false);
					Trigger[triggercount]=temp;
					triggercount++;
				}
			}else if(data[i][3]=="turn3d"){//命中觸發--轉成3D
				if(Physics.Raycast(new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z),-C.transform.up,out hit,100,layerMask)){
					tempVector=C.transform.position;
					temp=Instantiate(Turn3D,new Vector3(hit.point.x+(tempVector.x-hit.point.x)*t,hit.point.y+(tempVector.y-hit.point.y)*t,hit.point.z+(tempVector.z-hit.point.z)*t),C.transform.rotation) as GameObject;
					temp.name="Turn3D,"+i;
					temp.transform.parent=legC.transform;
					temp.SetActive(false);
					Trigger[triggercount]=temp;
					triggercount++;
				}
			}else if(data[i][3]=="stucked1"){//命中觸發--卡到
				if(Physics.Raycast(new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z),-C.transform.up,out hit,100,layerMask)){
					tempVector=C.transform.position;
					// Unlike the other objects, the stucked objects sit exactly at the hit point
					// and are not offset by t.
					temp=Instantiate(stucked1,new Vector3(hit.point.x,hit.point.y,hit.point.z),C.transform.rotation) as GameObject;
					temp.name="stucked1,"+i;
					temp.transform.parent=legC.transform;
					temp.SetActive(false);
					Trigger[triggercount]=temp;
					triggercount++;
				}
			}else if(data[i][3]=="stucked2"){//命中觸發--卡到2
				if(Physics.Raycast(new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z),-C.transform.up,out hit,100,layerMask)){
					tempVector=C.transform.position;
					temp=Instantiate(stucked2,new Vector3(hit.point.x,hit.point.y,hit.point.z),C.transform.rotation) as GameObject;
					temp.name="stucked2,"+i;
					temp.transform.parent=legC.transform;
					temp.SetActive(false);
					Trigger[triggercount]=temp;
					triggercount++;
				}
			}else if(data[i][3]=="stucked3"){//命中觸發--卡到3
				if(Physics.Raycast(new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z),-C.transform.up,out hit,100,layerMask)){
					tempVector=C.transform.position;
					temp=Instantiate(stucked3,new Vector3(hit.point.x,hit.point.y,hit.point.z),C.transform.rotation) as GameObject;
					temp.name="stucked3,"+i;
					temp.transform.parent=legC.transform;
					temp.SetActive(false);
					Trigger[triggercount]=temp;
					triggercount++;
				}
			}else if(data[i][3]=="ending"){//命中觸發--審判之眼->loading圖->黑白圖->變黑的->結束
				if(Physics.Raycast(new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z),-C.transform.up,out hit,100,layerMask)){
					tempVector=C.transform.position;
					// The ending row spawns the Loading prefab but names it "ending", which is the
					// case AI_Level07Trigger matches.
					temp=Instantiate(Loading,new Vector3(hit.point.x+(tempVector.x-hit.point.x)*t,hit.point.y+(tempVector.y-hit.point.y)*t,hit.point.z+(tempVector.z-hit.point.z)*t),C.transform.rotation) as GameObject;
					temp.name="ending,"+i;
					temp.transform.parent=legC.transform;
					temp.SetActive(false);
					Trigger[triggercount]=temp;
					triggercount++;
				}
			}
			//--------------------------------spaction--------------------------------
			if(data[i][4]=="attack1"){//第一下攻擊
				if(Physics.Raycast(new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z),-C.transform.up,out hit,100,layerMask)){//中間的發射器發射
					tempVector=C.transform.position;
					temp=Instantiate(Attack1Trigger,new Vector3(hit.point.x+(tempVector.x-hit.point.x)*t,hit.point.y+(tempVector.y-hit.point.y)*t,hit.point.z+(tempVector.z-hit.point.z)*t),C.transform.rotation) as GameObject;
					temp.name="Attack1Trigger,"+i;
					temp.transform.parent=legC.transform;
					temp.SetActive(false);
					Trigger[triggercount]=temp;
					triggercount++;
				}
			}else if(data[i][4]=="attack2"){//第二下攻擊
				if(Physics.Raycast(new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z),-C.transform.up,out hit,100,layerMask)){//中間的發射器發射
					tempVector=C.transform.position;
					temp=Instantiate(Attack2Trigger,new Vector3(hit.point.x+(tempVector.x-hit.point.x)*t,hit.point.y+(tempVector.y-hit.point.y)*t,hit.point.z+(tempVector.z-hit.point.z)*t),C.transform.rotation) as GameObject;
					temp.name="Attack2Trigger,"+i;
					temp.transform.parent=legC.transform;
					temp.SetActive(false);
					Trigger[triggercount]=temp;
					triggercount++;
				}
			}else if(data[i][4]=="attack3"){//第三下攻擊
				if(Physics.Raycast(new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z),-C.transform.up,out hit,100,layerMask)){//中間的發射器發射
					tempVector=C.transform.position;
					temp=Instantiate(Attack3Trigger,new Vector3(hit.point.x+(tempVector.x-hit.point.x)*t,hit.point.y+(tempVector.y-hit.point.y)*t,hit.point.z+(tempVector.z-hit.point.z)*t),C.transform.rotation) as GameObject;
					temp.name="Attack3Trigger,"+i;
					temp.transform.parent=legC.transform;
					temp.SetActive(false);
					Trigger[triggercount]=temp;
					triggercount++;
				}
			}else if(data[i][4]=="hideright"){//隱藏右半邊
				if(Physics.Raycast(new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z),-C.transform.up,out hit,100,layerMask)){//中間的發射器發射
					tempVector=C.transform.position;
					temp=Instantiate(HideR,new Vector3(hit.point.x+(tempVector.x-hit.point.x)*t,hit.point.y+(tempVector.y-hit.point.y)*t,hit.point.z+(tempVector.z-hit.point.z)*t),C.transform.rotation) as GameObject;
					temp.name="HideR,"+i;
					temp.transform.parent=legC.transform;
					temp.SetActive(false);
					Trigger[triggercount]=temp;
					triggercount++;
				}
			}else if(data[i][4]=="hideleft"){//隱藏左半邊
				if(Physics.Raycast(new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z),-C.transform.up,out hit,100,layerMask)){//中間的發射器發射
					tempVector=C.transform.position;
					temp=Instantiate(HideL,new Vector3(hit.point.x+(tempVector.x-hit.point.x)*t,hit.point.y+(tempVector.y-hit.point.y)*t,hit.point.z+(tempVector.z-hit.point.z)*t),C.transform.rotation) as GameObject;
					temp.name="HideL,"+i;
					temp.transform.parent=legC.transform;
					temp.SetActive(false);
					Trigger[triggercount]=temp;
					triggercount++;
				}
			}else if(data[i][4]=="hideboth"){//隱藏兩半邊
				if(Physics.Raycast(new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z),-C.transform.up,out hit,100,layerMask)){//中間的發射器發射
					tempVector=C.transform.position;
					temp=Instantiate(HideBoth,new Vector3(hit.point.x+(tempVector.x-hit.point.x)*t,hit.point.y+(tempVector.y-hit.point.y)*t,hit.point.z+(tempVector.z-hit.point.z)*t),C.transform.rotation) as GameObject;
					temp.name="HideBoth,"+i;
					temp.transform.parent=legC.transform;
					temp.SetActive(false);
					Trigger[triggercount]=temp;
					triggercount++;
				}
			}else if(data[i][4]=="ink"){//噴墨
				if(Physics.Raycast(new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z),-C.transform.up,out hit,100,layerMask)){//中間的發射器發射
					tempVector=C.transform.position;
					temp=Instantiate(Ink,new Vector3(hit.point.x+(tempVector.x-hit.point.x)*t,hit.point.y+(tempVector.y-hit.point.y)*t,hit.point.z+(tempVector.z-hit.point.z)*t),C.transform.rotation) as GameObject;
					temp.name="Ink,"+i;
					temp.transform.parent=legC.transform;
					temp.SetActive(false);
					Trigger[triggercount]=temp;
					triggercount++;
				}
			}else if(data[i][4]=="lefthand"){//產生十字左手
				if(Physics.Raycast(new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z),-C.transform.up,out hit,100,layerMask)){//中間的發射器發射
					tempVector=C.transform.position;
					temp=Instantiate(Cross,new Vector3(hit.point.x+(tempVector.x-hit.point.x)*t,hit.point.y+(tempVector.y-hit.point.y)*t,hit.point.z+(tempVector.z-hit.point.z)*t),C.transform.rotation) as GameObject;
					temp.name="Cross,"+i;
					temp.transform.parent=legC.transform;
					temp.SetActive(false);
					Trigger[triggercount]=temp;
					triggercount++;
				}
			}else if(data[i][4]=="righthand"){//產生十字右手
				if(Physics.Raycast(new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z),-C.transform.up,out hit,100,layerMask)){//中間的發射器發射
					tempVector=C.transform.position;
					temp=Instantiate(Cross,new Vector3(hit.point.x+(tempVector.x-hit.point.x)*t,hit.point.y+(tempVector.y-hit.point.y)*t,hit.point.z+(tempVector.z-hit.point.z)*t),C.transform.rotation) as GameObject;
					temp.name="Cross,"+i;
					temp.transform.parent=legC.transform;
					temp.SetActive(false);
					Trigger[triggercount]=temp;
					triggercount++;
				}
			}
			//--------------------------------predator--------------------------------
			if(data[i][5]=="hands"){//手掌
				if(Physics.Raycast(new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z),-C.transform.up,out hit,100,layerMask)){
					tempVector=C.transform.position;
					temp=Instantiate(Hands,new Vector3(hit.point.x+(tempVector.x-hit.point.x)*t,hit.point.y+(tempVector.y-hit.point.y)*t,hit.point.z+(tempVector.z-hit.point.z)*t),C.transform.rotation) as GameObject;
					temp.name="Hands,"+i;
					temp.transform.parent=legC.transform;
					temp.SetActive(false);
					Trigger[triggercount]=temp;
					triggercount++;
				}
			}
			
			// Runs once for every row whether or not anything spawned, so the rotation follows the
			// row index: after 45 rows this object has turned a full 360 degrees about its local x
			// axis. Any emitter that moves with this object therefore casts from a different pose
			// on each row.
			transform.Rotate(8,0,0);//發射器旋轉
		}
	}
}
