using UnityEngine;

/// <summary>
/// The talk label: types the current line a few characters at a time. A tap shows a line that is
/// still typing in full, and a tap on a full line moves on to the next.
/// </summary>
public class AI_TypingMachine : MonoBehaviour {
	public static string[] text = new string[0];
	public static int textindex;
	public static bool talkingStart;
	/// <summary>
	/// Characters typed per second.
	/// </summary>
	public float speed = 20;
	private static float typed;
	private int oldindex;
	private bool wasTalking;

	void Update () {
		if(oldindex != textindex){
			typed = 0;
		}
		oldindex = textindex;
		bool typing = talkingStart && textindex < text.Length;
		if(typing){
			string line = text[textindex];
			// A tap counts only once the talk was already open, so the tap that opened it is not
			// read again here.
			if(wasTalking && (Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended))){
				if(typed < line.Length){
					typed = line.Length;
				}
				else{
					textindex++;
				}
			}
			typed = Mathf.Min(typed + speed * Time.deltaTime, line.Length);
			GetComponent<TextMesh>().text = line.Substring(0, (int)typed);
		}
		else{
			GetComponent<TextMesh>().text = string.Empty;
		}
		wasTalking = talkingStart;
	}

	public static void reset(){
		textindex = 0;
		typed = 0;
	}
}
