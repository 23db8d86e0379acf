/*
 * Shows the shared score as up to six digits, with one digit per object. Each frame it splits
 * AI_ScoreSystem.score into decimal places, and the object whose name matches a place scrolls a
 * 10-row digit texture to that digit's row. The object named score instead shows its whole texture
 * at a fixed small offset. Objects with any other name are left untouched.
 */
using UnityEngine;

public class AI_GUIscore : MonoBehaviour {
	int score = 0;
	/// <summary>
	/// Per-place digits, units through hundred-thousands, overwritten from num each frame before
	/// the branch that reads one of them.
	/// </summary>
	int single = 0;
	int tens = 0;
	int hundred = 0;
	int thou = 0;
	int Tthou = 0;
	int Hthou = 0;
	/// <summary>
	/// Read once in Start; the branches below compare against it, so these objects must carry
	/// exactly the names spelled in Update, and a rename after Start has no effect.
	/// </summary>
	string objname;
	void Start () {
		objname = this.gameObject.name;
	}
	
	// Update is called once per frame
	void Update () {
		// Polled every frame rather than pushed, so the display follows any change to the static
		// score within one frame.
		score = AI_ScoreSystem.score;
		// Six passes of modulo and divide peel digits from the units up; for 4273, num becomes
		// [3,7,2,4,0,0]. Places above the sixth are dropped, so 1234567 shows 234567. A negative
		// score yields negative remainders that match no case below, which leaves each digit's
		// last offset in place.
		int[] num = new int[6];
		int temp = score;
		for(int i=0;i<6;i++){
			num[i] = temp%10;
			temp = temp/10;
		}
		single = num[0];
		tens = num[1];
		hundred = num[2];
		thou = num[3];
		Tthou = num[4];
		Hthou = num[5];
	
	if(objname=="ScoreNumberSingle"){
		// A 0.1 by 0.1 scale shows one tenth of the texture each way, and the offset then picks
		// the cell. x is fixed at 0.1 and y = 0.9 - 0.1 × digit, so the units digit 3 of 4273
		// lands at y 0.6.
		this.renderer.material.SetTextureScale("_MainTex", new Vector2(0.1f, 0.1f));
			switch(single){
				case 0:
				// Digit 0 takes the top row at 0.9; each higher digit steps down 0.1, ending with
				// 9 at 0.
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
				break;
				case 1:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
				break;
				case 2:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
				break;
				case 3:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
				break;
				case 4:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
				break;
				case 5:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
				break;
				case 6:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
				break;
				case 7:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
				break;
				case 8:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
				break;
				case 9:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0f));
				break;
			}
	
		}else if(objname== "ScoreNumberTen"){
					// The tens place uses the same row mapping; for 4273 it shows 7 at y 0.2.
					this.renderer.material.SetTextureScale("_MainTex", new Vector2(0.1f, 0.1f));
			switch(tens){
				case 0:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
				break;
				case 1:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
				break;
				case 2:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
				break;
				case 3:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
				break;
				case 4:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
				break;
				case 5:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
				break;
				case 6:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
				break;
				case 7:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
				break;
				case 8:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
				break;
				case 9:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0f));
				break;
			}
		}else if(objname== "ScoreNumberHundered"){	
				// Hundreds place, same mapping; the name compared must be ScoreNumberHundered
				// exactly as written.
				this.renderer.material.SetTextureScale("_MainTex", new Vector2(0.1f, 0.1f));
			switch(hundred){
				case 0:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
				break;
				case 1:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
				break;
				case 2:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
				break;
				case 3:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
				break;
				case 4:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
				break;
				case 5:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
				break;
				case 6:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
				break;
				case 7:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
				break;
				case 8:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
				break;
				case 9:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0f));
				break;
			}

		}else if(objname== "ScoreNumberThou"){
					// Thousands place, same mapping; 4273 gives 4 here, at y 0.5.
					this.renderer.material.SetTextureScale("_MainTex", new Vector2(0.1f, 0.1f));
			switch(thou){
				case 0:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
				break;
				case 1:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
				break;
				case 2:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
				break;
				case 3:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
				break;
				case 4:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
				break;
				case 5:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
				break;
				case 6:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
				break;
				case 7:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
				break;
				case 8:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
				break;
				case 9:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0f));
				break;
			}
		}else if(objname== "ScoreNumberTenThousand"){
			
					// Ten-thousands place; any score under 10000 gives 0 here, at the top row.
					this.renderer.material.SetTextureScale("_MainTex", new Vector2(0.1f, 0.1f));
			switch(Tthou){
				case 0:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
				break;
				case 1:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
				break;
				case 2:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
				break;
				case 3:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
				break;
				case 4:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
				break;
				case 5:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
				break;
				case 6:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
				break;
				case 7:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
				break;
				case 8:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
				break;
				case 9:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0f));
				break;
			}
		}else if(objname== "ScoreNumberhHundredThousand"){	
			
					// Hundred-thousands place, the highest shown; the object name must read
					// ScoreNumberhHundredThousand exactly.
					this.renderer.material.SetTextureScale("_MainTex", new Vector2(0.1f, 0.1f));
			switch(Hthou){
				case 0:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
				break;
				case 1:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
				break;
				case 2:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
				break;
				case 3:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
				break;
				case 4:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
				break;
				case 5:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
				break;
				case 6:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
				break;
				case 7:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
				break;
				case 8:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
				break;
				case 9:
				this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0f));
				break;
			}
		}else if(objname=="score"){
			// Unlike the digit objects, this one resets to the full texture at scale 1, nudged by
			// a fixed small offset, every frame.
			this.renderer.material.SetTextureScale("_MainTex", new Vector2(1f, 1f));
			this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.003f, 0.03f));
		}
	}
}
