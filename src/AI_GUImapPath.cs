/*
 * Moves a marker object along a fixed path of map waypoints, and plays a short intro scale effect
 * when the scene loads. The static tagstate, set from elsewhere, picks one of twelve stops. Start
 * and Update turn that stop into an iTween value tween from the current percent to the stop's
 * fraction, and iTween calls Slide on each step to write percent. Update then places the marker on
 * MapPath at percent every frame, so the tween and the placement meet only through that field.
 * Some stops also store a number under the "Current" PlayerPrefs key.
 */
using UnityEngine;

public class AI_GUImapPath : MonoBehaviour {
	public GameObject guicamera;
	
	/// <summary>
	/// Stop index from 1 to 12; any other value starts no tween and writes no pref. Being static,
	/// it is shared by every instance and outlives a single scene load.
	/// </summary>
	public static int tagstate = 1;
	private int oldtagstate = 1;
	
	public GameObject tag;
	public Transform[] MapPath;
	/// <summary>
	/// Fraction of the path, from 0 to 1, where the marker sits. Its value when a tween starts is
	/// that tween's starting point, and Slide overwrites it while the tween runs.
	/// </summary>
	public float percent;
	
	string objname;
	
	public GameObject cutSceneObj;
	
	public GameObject loading;
	
	void Start () 
	{
		// Example: tagstate 5 tweens percent from its current value to 0.44 over one second and
		// stores 2 under "Current". Stops 2, 4, 6, 8 and 10 leave the pref unchanged.
		switch(tagstate)
			{
			case 1:	
				PlayerPrefs.SetInt("Current",8);
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.0f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 2:
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.15f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 3:
				PlayerPrefs.SetInt("Current",1);
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.24f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 4:
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.342f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 5:
				PlayerPrefs.SetInt("Current",2);
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.44f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 6:
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.546f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 7:
				PlayerPrefs.SetInt("Current",3);
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.6f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 8:
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.658f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 9:
				PlayerPrefs.SetInt("Current",4);
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.7f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 10:
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.858f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 11:
				PlayerPrefs.SetInt("Current",6);
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.9f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 12:
				PlayerPrefs.SetInt("Current",9);
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.98f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			
			}
		
		objname=gameObject.name;
		
		// The cut-scene object shrinks to 0.45 from 0.5 s over one second, and at 1.5 s, just as
		// that scale ends, it is blown up and removed, so the two tweens do not overlap.
		Invoke("cutScene",0.5f);
		Invoke ("cutSceneFinish",1.5f);
	}
	
	void Update () 
	{	
		if(Input.GetKeyDown(KeyCode.Z))
		{
			// Each press of Z raises AI_MapLevel.levelproccess by one, stopping at 12.
			if(AI_MapLevel.levelproccess<12) 
			{
				AI_MapLevel.levelproccess = AI_MapLevel.levelproccess+1;
			}
		}
		
		// This runs every frame, not only during a tween, so the marker always sits on the path at
		// percent.
		iTween.PutOnPath(tag,MapPath,percent);
		
		
		
		// A new tween starts once the state has changed and no typing dialogue is running.
		// oldtagstate only follows an applied change, so a change made during dialogue is applied
		// when it ends.
		if(oldtagstate != tagstate && !AI_TypingMachine.talkingStart)
		{
			switch(tagstate)
			{
			case 1:	
				PlayerPrefs.SetInt("Current",8);
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.0f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 2:
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.15f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 3:
				PlayerPrefs.SetInt("Current",1);
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.24f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 4:
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.342f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 5:
				PlayerPrefs.SetInt("Current",2);
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.44f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 6:
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.546f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 7:
				PlayerPrefs.SetInt("Current",3);
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.6f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 8:
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.658f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 9:
				PlayerPrefs.SetInt("Current",4);
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.7f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 10:
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.858f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 11:
				PlayerPrefs.SetInt("Current",6);
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.9f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			case 12:
				PlayerPrefs.SetInt("Current",9);
				iTween.ValueTo(tag,iTween.Hash("from",percent,"to",0.98f,"time",1f,"onupdate","Slide","onupdatetarget",gameObject));
				break;
			
			}
			oldtagstate = tagstate;
		}
	}
	
	void cutScene()
	{
		iTween.ScaleTo(cutSceneObj,iTween.Hash("x",0.45,"y",0.45,"time",1,"easetype",iTween.EaseType.easeOutCubic));
	}
	
	void cutSceneFinish()
	{
		// When the scale to 350 completes, iTween calls destoryObj on this object with cutSceneObj
		// as its argument. loading is destroyed at once, without waiting for the tween.
		iTween.ScaleTo(cutSceneObj,iTween.Hash("x",350,"y",350,"time",1,"easetype",iTween.EaseType.easeInCubic,"oncomplete","destoryObj","onCompleteTarget",gameObject,"oncompleteparams",cutSceneObj));
		Destroy(loading);
	}
	
	void destoryObj(GameObject obj)
	{
		Destroy(obj);
	}
	
	void OnDrawGizmos()
	{
	}
	
	/// <summary>
	/// iTween onupdate callback that receives each interpolated value of the ValueTo tween.
	/// </summary>
	void Slide(float p)
	{
		percent = p;
	}

}
