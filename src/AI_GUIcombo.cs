/*
 * Renders a three-digit combo counter by reading the shared AI_ScoreSystem.combo each frame and
 * steering one object's material. Several objects carry this script, and the GameObject name read
 * in Start decides which part each one drives: the "combo" label, or the ones, tens or hundreds
 * digit. A digit object shows one cell of a ten-row texture sheet by setting texture scale to a
 * tenth and choosing a vertical offset for its digit. While the combo is 4 or less, the material
 * alpha is set to zero, so the counter is hidden.
 */
using UnityEngine;
using System.Collections;

public class AI_GUIcombo : MonoBehaviour {
	int combo = 0;
	int lastcombo = 0;
	int tens = 0;
	int hundred =0;
	int single =0;
	public int colCount = 10;
	public int rowCount = 10;
	float sizeX,sizeY;
	private string objname;
	float alpha=1;
	bool fadeout;
	
	void Start () {
		// The name is cached once, so renaming the object at runtime does not change which branch
		// Update takes.
		objname=this.gameObject.name;
		sizeX = 1f/(colCount);
		sizeY = 1f/(rowCount);
	}
	
	void Update () {
		combo=AI_ScoreSystem.combo;
		// Splits combo into its lowest three decimal digits, ones first; 257 gives [7,5,2]. Above
		// 999 only those three digits remain, and a negative combo gives negative remainders that
		// match no case, leaving the previous offset in place.
		int[] digits = new int[3];
		int rest = combo;
		int di;
		
		for(di = 0; di < 3; di+=1){
			 digits[di] = (rest % 10);
			rest /= 10;
		}
		
		single = digits[0];
		tens = digits[1];
		hundred = digits[2];
		
		if(objname=="combo")
		{
			// The label uses the whole texture at scale 1, nudged slightly down; this runs for any
			// combo, but its visibility still follows the alpha rule below.
			renderer.material.SetTextureScale ("_MainTex",new Vector2(1, 1));
			renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, -0.003f) );
		}

		// Combos of 5 or more restore alpha to 1 while keeping the current colour channels.
		if(combo>4)
		{
			renderer.material.color = new Color(renderer.material.color.r,renderer.material.color.g,renderer.material.color.b,1);
			if(objname=="ComboNumberSingle")
			{
				renderer.material.SetTextureScale ("_MainTex",new Vector2(1/(float)10, 1/(float)10));
				
				// Digit d maps to vertical offset 0.9 - 0.1*d, so 0 picks the top row and 9 the
				// bottom; digit 3 gives 0.6.
				switch (single)
			    {				
					case 0:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.9f) );
					break;
					case 1:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.8f) );
					break;
					case 2:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.7f) );
					break;
					case 3:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.6f) );
					break;
					case 4:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.5f) );
					break;
					case 5:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.4f) );
					break;
					case 6:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.3f) );
					break;
					case 7:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.2f) );
					break;
					case 8:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.1f) );
					break;
					case 9:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0) );
					break;
					
			    }
			}
			else if(objname=="ComboNumberTen")
			{
				renderer.material.SetTextureScale ("_MainTex",new Vector2(1/(float)10, 1/(float)10));
				
				switch (tens)
			    {				
					// A tens zero gets the zero row only when a hundreds digit precedes it. Below
					// 100 the offset (1,0) is used instead, so 7 shows no tens cell while 105
					// shows 0.
					case 0:
						if(combo<100)
						{
							renderer.material.SetTextureOffset ("_MainTex", new Vector2(1, 0) );
							
						}
						else if(combo>=100)
						{
							renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.9f) );
						}
					break;
					case 1:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.8f) );
					break;
					case 2:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.7f) );
					break;
					case 3:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.6f) );
					break;
					case 4:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.5f) );
					break;
					case 5:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.4f) );
					break;
					case 6:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.3f) );
					break;
					case 7:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.2f) );
					break;
					case 8:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.1f) );
					break;
					case 9:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0) );
					break;
					
			    }
			}
			else if(objname=="ComboNumberHundred")
			{
				renderer.material.SetTextureScale ("_MainTex",new Vector2(1/(float)10, 1/(float)10));
				
				switch (hundred)
			    {				
					// A hundreds zero always takes the (1,0) offset, so combos under 100 show no
					// hundreds cell.
					case 0:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(1, 0) );
					break;
					case 1:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.8f) );
					break;
					case 2:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.7f) );
					break;
					case 3:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.6f) );
					break;
					case 4:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.5f) );
					break;
					case 5:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.4f) );
					break;
					case 6:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.3f) );
					break;
					case 7:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.2f) );
					break;
					case 8:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0.1f) );
					break;
					case 9:
						renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0) );
					break;
					
			    }
			}
			
			
		}
		else
		{
			// Only alpha is cleared here; colour channels are kept.
			renderer.material.color = new Color(renderer.material.color.r,renderer.material.color.g,renderer.material.color.b,0);
			
		}
		lastcombo=combo;
	}
	IEnumerator AutoAlpha(){
		yield return new WaitForSeconds(1);
	}	
}
