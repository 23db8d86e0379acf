/*
 * Displays the current volume as one digit cell from a 10×10 texture atlas. Start loads the saved
 * level from PlayerPrefs, pushes it into AI_SoundEffect's shared soundVolume and draws it. Update
 * then polls soundVolume each frame and redraws only when it differs from the previous frame.
 * Values 0 to 9 pick cells in the column at u 0.5; any other value leaves the previous cell
 * showing.
 */
using UnityEngine;

public class AI_SettingVolumeNumber : MonoBehaviour {
	
	private int single ;
	/// <summary>
	/// Starts at 0, so with a saved volume other than 0 the first Update reapplies the same offset
	/// Start already set.
	/// </summary>
	private int oldsingle ;
	
	void Start () {
		single = PlayerPrefs.GetInt("Volume");
		AI_SoundEffect.soundVolume = single ;
		// Scale 0.1 on both axes shows a tenth of the texture each way, a single cell; the offsets
		// below choose which cell.
		renderer.material.SetTextureScale("_MainTex", new Vector2( 0.1f , 0.1f ) );
		switch( single ){
			case 0 :
				// Volume 0 maps to v 0.9, the top row, and each step moves down by 0.1, so the
				// offset is 0.9 minus volume/10 and volume 9 lands at v 0.0.
				renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.9f ) );
			break ;
			case 1 :
				renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.8f ) );
			break ;
			case 2 :
				renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.7f ) );
			break ;
			case 3 :
				renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.6f ) );
			break ;
			case 4 :
				renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.5f ) );
			break ;
			case 5 :
				renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.4f ) );
			break ;
			case 6 :
				renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.3f ) );
			break ;
			case 7 :
				renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.2f ) );
			break ;
			case 8 :
				renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.1f ) );
			break ;
			case 9 :
				renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.0f ) );
			break ;
		}
	}
	
	void Update () {
		single = AI_SoundEffect.soundVolume ;
		if( oldsingle != single ){
			switch( single ){
				case 0 :
					renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.9f ) );
				break ;
				case 1 :
					renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.8f ) );
				break ;
				case 2 :
					renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.7f ) );
				break ;
				case 3 :
					renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.6f ) );
				break ;
				case 4 :
					renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.5f ) );
				break ;
				case 5 :
					renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.4f ) );
				break ;
				case 6 :
					renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.3f ) );
				break ;
				case 7 :
					renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.2f ) );
				break ;
				case 8 :
					renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.1f ) );
				break ;
				case 9 :
					renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.5f , 0.0f ) );
				break ;
			}	
		}
		// Stored every frame even when unchanged, so the comparison is always against the previous
		// frame's value.
		oldsingle = single ;
	}
}
