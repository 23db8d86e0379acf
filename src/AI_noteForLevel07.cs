using UnityEngine;

public class AI_noteForLevel07 : MonoBehaviour {
	string[] proccessName;
	public GameObject space;
	void Start () {
		proccessName=gameObject.name.Split(',');//把 OBJ name 照 , 切割成數值 and 模式判断
	}
	
	void Update () {
	}
	/// <summary>
	/// Only the "girl" collider scores, and destroying the note keeps it from scoring twice.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.gameObject.name=="girl"){
			int a=int.Parse(proccessName[0]);//切割字串
			if(Application.loadedLevelName=="Level01"){//判斷哪一關
				AI_Level01.child[a]=space;//裡面田地剃掉，也可以說為音符記數
			}
			if(Application.loadedLevelName=="Level02"){//判斷哪一關
				AI_Level02.child[a]=space;//裡面田地剃掉，也可以說為音符記數
			}
			if(Application.loadedLevelName=="Level04"){
				AI_Level04.child[a]=space;
			}
			if(Application.loadedLevelName=="Level06"){
				AI_Level06.child[a]=space;
			}
			if(Application.loadedLevelName=="Level07"){//判斷哪一關
				// Level07 indexes from its first note: with oldcombo 120, note "125,..." clears
				// slot 5. Level01/02/04/06 use the number directly.
				AI_Level07.child[int.Parse(proccessName[0])-AI_Level07NoteCreater.oldcombo]=space;//裡面田地剃掉，也可以說為音符記數
			}
			
			AI_ScoreSystem.notescore+=200;
			AI_ScoreSystem.notecount++;
			Destroy(gameObject);
		}
	}
}
