/*
 * Handles a collectible item being struck or missed. A weapon trigger for the loaded level makes
 * the item spawn a hit effect, free its slot, score, fly along a three-point path and be destroyed
 * after one second. The life collider reaching an unstruck item costs one life. The change flag
 * set by a strike makes Update spin the item and blocks every later trigger, so one item scores
 * once.
 */
using UnityEngine;

public class AI_HitItem : MonoBehaviour {
	
	public GameObject space;
	private GameObject player;
	private Vector3[] path;
	private Vector3 rootPosition;
	private int pointCount = 3;
	private bool change;
	private GameObject[] pathobj;
	public GameObject hit;
	private GameObject GuiCamera;
	private GameObject temp;
	private float alpha=1;
	private float rand = Random.Range(360f,500f);

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player");
		GuiCamera = GameObject.Find("GUIcamera");
	}
	
	// Update is called once per frame
	void Update () {
		if(change){
		// Spin rate about x and z is rand degrees per second, between 360 and 500, fixed per
		// instance.
		this.transform.Rotate(new Vector3(rand, 0 , rand) * Time.deltaTime);}
	}
#region iTween

	void OnDrawGizmos () {
	
		if(path != null && path.Length>0)
		iTween.DrawPath(path, Color.cyan);	
	
	}
#endregion	
	/// <summary>
	/// Parented to the GUI camera so it appears over the view, at a random local spot up to 0.8
	/// sideways and 0.5 vertically, randomly turned, then grown to 2.5 over one second.
	/// </summary>
	void HitFeedBack(){
		temp = Instantiate(hit,this.transform.position,this.transform.rotation) as GameObject;
		temp.transform.parent = GuiCamera.transform;
		temp.transform.localPosition = new Vector3(Random.Range(0.8f , -0.8f), Random.Range(0.5f , -0.5f) , 0);
		temp.transform.rotation = Quaternion.Euler(0,0,Random.Range(0f , 360f));
		iTween.ScaleTo(temp, iTween.Hash("x" , 2.5f , "y" , 2.5f , "time" , 1.0f));
	}
	void OnTriggerEnter(Collider other){
		// A struck item is done: it scores once and costs no life while it flies off.
		if(change) return;
	
		if(other.gameObject.name=="crabfighter" && Application.loadedLevelName=="Level01"){
			HitFeedBack();
			GenerateRandomPathObj();
			// The item's name must parse as an integer; it indexes the level's child array, and
			// that slot is overwritten with space so the array no longer holds this item.
			int failchilelevAt = int.Parse(this.gameObject.name);
			AI_Level01.child[failchilelevAt] = space;
			
			// The move runs two seconds, but DeletSelf fires after one, so the item travels
			// roughly the first half of the path before it is destroyed.
			iTween.MoveTo(this.gameObject,iTween.Hash("path",path,"time",2, "easetype", iTween.EaseType.linear , "looptype" , iTween.LoopType.none));
			change = true;
			AI_ScoreSystem.hitscore += 1000;
			AI_ScoreSystem.hitcount += 1;
			Invoke("DeletSelf",1);
		}else if(other.gameObject.name=="weaponTrigger" && Application.loadedLevelName=="Level02"){
			HitFeedBack();
			GenerateRandomPathObj();
			int failchilelevAt = int.Parse(this.gameObject.name);
			AI_Level02.child[failchilelevAt] = space;
			
			iTween.MoveTo(this.gameObject,iTween.Hash("path",path,"time",2, "easetype", iTween.EaseType.linear , "looptype" , iTween.LoopType.none));	
			change = true;
			AI_ScoreSystem.hitscore += 1000;
			AI_ScoreSystem.hitcount += 1;
			Invoke("DeletSelf",1);
		}else if(other.gameObject.name=="weaponTrigger" && Application.loadedLevelName=="Level04"){
			HitFeedBack();
			GenerateRandomPathObj();
			int failchilelevAt = int.Parse(this.gameObject.name);
			AI_Level04.child[failchilelevAt] = space;
			
			iTween.MoveTo(this.gameObject,iTween.Hash("path",path,"time",2, "easetype", iTween.EaseType.linear , "looptype" , iTween.LoopType.none));	
			change = true;
			AI_ScoreSystem.hitscore += 1000;
			AI_ScoreSystem.hitcount += 1;
			Invoke("DeletSelf",1);
		}else if(other.gameObject.name=="weaponTrigger" && Application.loadedLevelName=="Level06"){
			HitFeedBack();
			GenerateRandomPathObj();
			int failchilelevAt = int.Parse(this.gameObject.name);
			AI_Level06.child[failchilelevAt] = space;
			
			iTween.MoveTo(this.gameObject,iTween.Hash("path",path,"time",2, "easetype", iTween.EaseType.linear , "looptype" , iTween.LoopType.none));	
			change = true;
			AI_ScoreSystem.hitscore += 1000;
			AI_ScoreSystem.hitcount += 1;
			Invoke("DeletSelf",1);
		}else if(other.gameObject.name=="weaponTrigger" && Application.loadedLevelName=="Level03" && this.gameObject.name!="badMeat(Clone)"){
			HitFeedBack();
			GenerateRandomPathObj();
			int failchilelevAt = int.Parse(this.gameObject.name);
			AI_Level03.child[failchilelevAt] = space;
			
			iTween.MoveTo(this.gameObject,iTween.Hash("path",path,"time",2, "easetype", iTween.EaseType.linear , "looptype" , iTween.LoopType.none));	
			change = true;
			AI_ScoreSystem.hitscore += 1000;
			AI_ScoreSystem.hitcount += 1;
			Invoke("DeletSelf",1);
		}
		if(other.gameObject.name=="life" && !change){
			AI_ScoreSystem.life-= 1;
		}
		
	}
	/// <summary>
	/// Builds a fixed shape turned to the player's facing. Point 0 is the item, point 1 sits at
	/// x-40, y+20, z+40, and point 2 is the same with y-20, since pointCount/2 is 1. All three are
	/// then turned about the item by the player's yaw; with the item at the origin and yaw 0, the
	/// path is (0,0,0), (-40,20,40), (-40,-20,40).
	/// </summary>
	void GenerateRandomPathObj(){
		rootPosition = this.transform.position;
		path = new Vector3[pointCount];
		pathobj = new GameObject[pointCount];
		for(int i = 0; i < pointCount; i ++){
			pathobj[i] = Instantiate(space , this.transform.position ,this.transform.rotation) as GameObject;
			pathobj[i].transform.parent = this.transform;
		}

		
		pathobj[0].transform.position = rootPosition;
		for(int i = 1; i < pointCount; i ++){
			float y = 0;
			float x = rootPosition.x - 40.0f;
			float z = rootPosition.z + 40.0f;
			if(i > pointCount/2)
			y = rootPosition.y - 20.0f;
			else 
			y = rootPosition.y + 20.0f;
			
			pathobj[i].transform.position = new Vector3(x , y , z);
		}
		for(int i = 0; i < pointCount; i ++){
				pathobj[i].transform.RotateAround(this.transform.position , Vector3.up ,player.transform.eulerAngles.y);
				path[i] = pathobj[i].transform.position;
		}
	}
	void DeletSelf(){
		Destroy(this.gameObject);
	}
}
