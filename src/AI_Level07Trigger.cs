/*
 * Runs one scene event when an object named girl enters this trigger. The part of this object's
 * name before the first comma, set by AI_Level07NoteCreater, picks the event. Most cases spawn,
 * move or show CreateItem or set AI_Level07 static flags, then destroy this object so the event
 * fires once. The ending case instead sets AI_Level07.ending and calls Load three seconds later.
 */
using UnityEngine;
using System.Collections;

public class AI_Level07Trigger : MonoBehaviour {
	string[] objname;
	GameObject temp;//暫宣告
	public GameObject notes;//外層容器
	public GameObject CreateItem;//產生物件位置
	private AsyncOperation ED;//暫存結局圖片
	
	void Start () {
		// Parsed once in Start, so renaming the object afterwards does not change which case runs.
		objname=gameObject.name.Split(',');
	}
	
	void Update () {
	}
	/// <summary>
	/// Colliders not named girl are ignored, and a prefix with no matching case, such as stucked1,
	/// does nothing.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		switch(objname[0]){
			case "Attack1Trigger":
				if(other.name=="girl"){
					// The three attacks spawn CreateItem at y −3.1 and z 80 and differ only in x
					// (14, 0 and −14); all three are named Attack1.
					temp=Instantiate(CreateItem,new Vector3(14,-3.1f,80),Quaternion.Euler(0,-180,0)) as GameObject;
					temp.name="Attack1";//parent有分2d跟3d兩種，故采用名稱判斷
					temp.transform.parent=notes.transform;
					Destroy(gameObject);
				}
			break;
			case "Attack2Trigger":
				if(other.name=="girl"){
					temp=Instantiate(CreateItem,new Vector3(0,-3.1f,80),Quaternion.Euler(0,-180,0)) as GameObject;
					temp.name="Attack1";//parent有分2d跟3d兩種，故采用名稱判斷
					temp.transform.parent=notes.transform;
					Destroy(gameObject);
				}
			break;
			case "Attack3Trigger":
				if(other.name=="girl"){
					temp=Instantiate(CreateItem,new Vector3(-14,-3.1f,80),Quaternion.Euler(0,-180,0)) as GameObject;
					temp.name="Attack1";//parent有分2d跟3d兩種，故采用名稱判斷
					temp.transform.parent=notes.transform;
					Destroy(gameObject);
				}
			break;
			case "Turn2D":
				if(other.name=="girl"){
					AI_Level07.state2D=true;//轉2D
					AI_Level07.cameraMoving=true;//開啟鏡頭轉動開關
					Destroy(gameObject);
				}
			break;
			case "Turn3D":
				if(other.name=="girl"){
					AI_Level07.state2D=false;//轉3D
					AI_Level07.moving=false;//關閉人物移動
					AI_Level07.cameraMoving=false;//關閉鏡頭轉動開關
					Destroy(gameObject);
				}
			break;
			case "HideR":
				if(other.name=="girl"){
					// Moves CreateItem to local y −70 over two seconds with a back-in ease; all
					// three hide cases do exactly this.
					iTween.MoveTo(CreateItem,iTween.Hash("y",-70,"time",2,"islocal",true,"easetype",iTween.EaseType.easeInBack));
					Destroy(gameObject);//因為右邊物體到不了遮到烏賊側面，故直接把烏賊往下移動
				}
			break;
			case "HideL":
				if(other.name=="girl"){
					iTween.MoveTo(CreateItem,iTween.Hash("y",-70,"time",2,"islocal",true,"easetype",iTween.EaseType.easeInBack));
					Destroy(gameObject);//因為左邊物體到不了遮到烏賊側面，故直接把烏賊往下移動
				}
			break;
			case "HideBoth":
				if(other.name=="girl"){
					iTween.MoveTo(CreateItem,iTween.Hash("y",-70,"time",2,"islocal",true,"easetype",iTween.EaseType.easeInBack));
					Destroy(gameObject);//因為左右邊物體到不了遮到烏賊側面，故直接把烏賊往下移動
				}
			break;
			case "Ink":
				if(other.name=="girl"){
					// Spawns the ink object under notes and raises all three ink state flags at
					// once.
					temp=Instantiate(CreateItem,new Vector3(.16f,-4.6f,97),Quaternion.Euler(0,-180,0)) as GameObject;
					temp.name="InkAttack";//parent有分2d跟3d兩種，故采用名稱判斷
					temp.transform.parent=notes.transform;
					AI_Level07.inkState1=true;//啟動第一次噴墨
					AI_Level07.inkState2=true;//啟動第二次噴墨
					AI_Level07.inkState3=true;//啟動第三次噴墨
					Destroy(gameObject);
				}
			break;
			case "Hands":
				if(other.name=="girl"){
					Instantiate(CreateItem,new Vector3(-3.8f,98.5f,4),Quaternion.Euler(0,90,0));//赫斯產生在螢幕外的位置
					Destroy(gameObject);
				}
			break;
			case "Cross":
				if(other.name=="girl"){
					CreateItem.SetActive(true);//產生十字
					Destroy(gameObject);
				}
			break;
			case"ending":
				if(other.name=="girl"){
					AI_Level07.ending=true;
					Invoke("Load",3f);
				}
			break;
		}
	}
	/// <summary>
	/// Starts fading CreateItem's alpha to 1 over one second in the same call that loads the ED
	/// scene.
	/// </summary>
	void Load(){
		iTween.ColorTo(CreateItem,iTween.Hash("a",1,"time",1));//圖片轉變黑
		Application.LoadLevel("ED");//讀取讀取關卡
	}
	/// <summary>
	/// Does the same steps as Load, but waits three seconds inside the coroutine and loads ED
	/// asynchronously; it only runs if started with StartCoroutine.
	/// </summary>
	IEnumerator Level07Loading(){
		yield return new WaitForSeconds(3f);
		iTween.ColorTo(CreateItem,iTween.Hash("a",1,"time",1));//圖片轉變黑
		ED=Application.LoadLevelAsync("ED");
		yield return ED;
	}
}
