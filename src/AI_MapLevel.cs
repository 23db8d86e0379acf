/*
 * Shows or hides map markers according to saved story progress. Each marker reads progress from
 * PlayerPrefs on Start, treating a missing or zero value as 1, and matches its own GameObject name
 * against a fixed list. The marker for the current step fades in over 2.5 s, earlier steps appear
 * at once and later ones are hidden. Progress is a static field shared by every instance, so each
 * Update re-runs the check whenever the value changes.
 */
using UnityEngine;

public class AI_MapLevel : MonoBehaviour{

	/// <summary>
	/// Shared by all instances and public, so a change made anywhere is picked up by every marker's
	/// Update on its next frame.
	/// </summary>
	public static int levelproccess = 0 ;
	
	private string objname ;
	private int oldlevelprocess ;
	
	void Start(){
		objname = gameObject.name ;
		levelproccess = PlayerPrefs.GetInt("levelproccess");
		// GetInt returns 0 when the key is absent, so a fresh save starts at step 1 and
		// Dot_Story_Start fades in.
		if( levelproccess == 0 ){
			levelproccess = 1 ;
		}
		// Copying before Level() runs keeps Update from redrawing again on the first frame.
		oldlevelprocess = levelproccess ;
		Level();
	}
	
	/// <summary>
	/// Increments a static counter owned by AI_GUImapPath, so every reader of that field sees the
	/// new value.
	/// </summary>
	void stateplus(){
		AI_GUImapPath.tagstate ++ ;
	}
	
	/// <summary>
	/// Every case follows one rule: progress equal to the marker's step fades alpha to 1 over 2.5
	/// s, lower sets it transparent, higher sets it opaque. Names not listed are left untouched.
	/// </summary>
	void Level(){
		// At progress 5, for example, Dot_Level_2 and Tower fade in together, Dot_Story_2 and Rock
		// are already opaque, and Dot_Story_3 stays hidden.
		switch ( objname ){
			case "Dot_Story_End" :
				// End is step 12, the last in the sequence, so any value above 12 shows it opaque.
				if( levelproccess == 12 ){
					iTween.ColorTo( gameObject , iTween.Hash("a", 1.0f , "time" , 2.5f ) );
				}else if( levelproccess < 12 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
				}else if( levelproccess > 12 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				}
			break ;
			case "Dot_Story_Start" :
				// Start is step 1; because Start() never leaves progress below 1, the transparent
				// branch runs only if the static field is later set to 0 or less.
				if( levelproccess == 1 ){
					iTween.ColorTo( gameObject , iTween.Hash("a", 1.0f , "time" , 2.5f ) );	
				}else if( levelproccess < 1 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
				}else if( levelproccess > 1 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				}
			break ;
			// Story dots after the first sit on the even steps 2 to 10, alternating with level
			// dots on the odd steps 3 to 11.
			case "Dot_Story_1" :
				if( levelproccess == 2 ){
					iTween.ColorTo( gameObject , iTween.Hash("a", 1.0f , "time" , 2.5f ) );
				}else if( levelproccess < 2 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
				}else if( levelproccess > 2 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				}
			break ;
			case "Dot_Story_2" :
				if( levelproccess == 4 ){
					iTween.ColorTo( gameObject , iTween.Hash("a", 1.0f , "time" , 2.5f ) );
				}else if( levelproccess < 4 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
				}else if( levelproccess > 4 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				}
			break ;
			case "Dot_Story_3" :
				if( levelproccess == 6 ){
					iTween.ColorTo( gameObject , iTween.Hash("a", 1.0f , "time" , 2.5f ) );
				}else if( levelproccess < 6 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
				}else if( levelproccess > 6 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				}
			break ;
			case "Dot_Story_4" :
				if( levelproccess == 8 ){
					iTween.ColorTo( gameObject , iTween.Hash("a", 1.0f , "time" , 2.5f ) );
				}else if( levelproccess < 8 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
				}else if( levelproccess > 8 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				}
			break ;
			case "Dot_Story_5" :
				if( levelproccess == 10 ){
					iTween.ColorTo( gameObject , iTween.Hash("a", 1.0f , "time" , 2.5f ) );
				}else if( levelproccess < 10 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
				}else if( levelproccess > 10 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				}
			break ;
			case "Dot_Level_1" :
				if( levelproccess == 3 ){
					iTween.ColorTo( gameObject , iTween.Hash("a", 1.0f , "time" , 2.5f ) );
				}else if( levelproccess < 3 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
				}else if( levelproccess > 3 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				}
			break ;
			case "Dot_Level_2" :
				if( levelproccess == 5 ){
					iTween.ColorTo( gameObject , iTween.Hash("a", 1.0f , "time" , 2.5f ) );
				}else if( levelproccess < 5 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
				}else if( levelproccess > 5 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				}
			break ;
			case "Dot_Level_3" :
				if( levelproccess == 7 ){
					iTween.ColorTo( gameObject , iTween.Hash("a", 1.0f , "time" , 2.5f ) );
				}else if( levelproccess < 7 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
				}else if( levelproccess > 7 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				}
			break ;
			case "Dot_Level_4" :
				if( levelproccess == 9 ){
					iTween.ColorTo( gameObject , iTween.Hash("a", 1.0f , "time" , 2.5f ) );
				}else if( levelproccess < 9 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
				}else if( levelproccess > 9 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				}
			break ;
			case "Dot_Level_5" :
				if( levelproccess == 11 ){
					iTween.ColorTo( gameObject , iTween.Hash("a", 1.0f , "time" , 2.5f ) );
				}else if( levelproccess < 11 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
				}else if( levelproccess > 11 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				}
			break ;
			// Each landmark shares its step with a level dot: Rock with Dot_Level_1 at 3, Tower 5,
			// Whale 7, WaterEddy 9, Squid 11, so each pair fades in together.
			case "Rock" :
				if( levelproccess == 3 ){
					iTween.ColorTo( gameObject , iTween.Hash("a", 1.0f , "time" , 2.5f ) );
				}else if( levelproccess < 3 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
				}else if( levelproccess > 3 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				}
			break ;
			case "Tower" :
				if( levelproccess == 5 ){
					iTween.ColorTo( gameObject , iTween.Hash("a", 1.0f , "time" , 2.5f ) );
				}else if( levelproccess < 5 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
				}else if( levelproccess > 5 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				}
			break ;
			case "Whale" :
				if( levelproccess == 7 ){
					iTween.ColorTo( gameObject , iTween.Hash("a", 1.0f , "time" , 2.5f ) );
				}else if( levelproccess < 7 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
				}else if( levelproccess > 7 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				}
			break ;
			case "WaterEddy" :
				if( levelproccess == 9 ){
					iTween.ColorTo( gameObject , iTween.Hash("a", 1.0f , "time" , 2.5f ) );
				}else if( levelproccess < 9 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
				}else if( levelproccess > 9 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				}
			break ;
			case "Squid" :
				if( levelproccess == 11 ){
					iTween.ColorTo( gameObject , iTween.Hash("a", 1.0f , "time" , 2.5f ) );
				}else if( levelproccess < 11 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
				}else if( levelproccess > 11 ){
					renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				}
			break ;
		}
	}
	void Update(){
		// Level() runs only on a change; calling it every frame would start a new fade tween on
		// every frame at the current step.
		if( oldlevelprocess != levelproccess ){
			Level();
		}
		// Updated after the check so a change triggers exactly one redraw.
		oldlevelprocess = levelproccess ;
	}
}
