/*
 * Plays a sprite-sheet animation by picking a grid cell from elapsed time each frame and setting
 * the main texture's offset and scale to frame that one cell.
 */
using UnityEngine;
 
public class AI_AnimatedTextureUV : MonoBehaviour {
	
	public int colCount =  4;
	public int rowCount =  4; 
	public int rowNumber = 0; 
	public int colNumber = 0; 
	public int totalCells = 4;
	public int fps = 10; 
	private Vector2 offset; 
 
	void Update () { 
		SetSpriteAnimation(colCount,rowCount,rowNumber,colNumber,totalCells,fps); 
	} 
 	
	void SetSpriteAnimation(int colCount ,int rowCount ,int rowNumber ,int colNumber,int totalCells,int fps){ 
		// With fps 10 and totalCells 4, at Time.time 1.25 the index is 12, which wraps to 0; a
		// totalCells or colCount of zero throws on the integer modulo.
		int index = (int)(Time.time * fps); 
		index = index % totalCells;
		float w = 1.0f / colCount; 
		float h = 1.0f / rowCount; 
 
		var size = new Vector2(w,h); 
 
		var u = index % colCount;
		var v = index / colCount;
	    var x = (u + colNumber) * size.x;
		// Rows count down from the top because texture v grows upward: with rowCount 4, row 0 and
		// rowNumber 0 give y = 1 - 0.25 - 0 = 0.75.
		var y = 1.0f- size.y - (v + rowNumber) * size.y;
		var offset = new Vector2(x,y); 
 
		renderer.material.SetTextureOffset("_MainTex", offset); 
		renderer.material.SetTextureScale("_MainTex", size); 
	} 
}
