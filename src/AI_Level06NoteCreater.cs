/*
 * Spawns the note and event triggers for one level from a 144-row CSV chart, once, then destroys
 * its own object. Each row is one step around a circle. The row's objects are placed at the L, C
 * or R marker with this object's current rotation and parented under notes. This object then turns
 * 2.5 degrees about world Y, so 144 rows make a full circle. Notes are named by the static
 * notecount in spawn order.
 */
using UnityEngine;

public class AI_Level06NoteCreater : MonoBehaviour {
	public TextAsset csv;
	public GameObject C;
	public GameObject R;
	public GameObject L;
	public GameObject noteblofish;
	public GameObject blofish;
	public GameObject hitfloor;
	public GameObject SquidTypeChanger;
	public Transform notes;
	private GameObject temp;
	public GameObject noteCreate;
	public GameObject noteCreateLR;
	/// <summary>
	/// Replaced by the CSV in note. The loop expects at least 144 rows, each with at least six
	/// columns.
	/// </summary>
	public string[][] data = new string[144][];
	/// <summary>
	/// Static, so Start resets it before counting.
	/// </summary>
	public static int notecount = 0;

	void Start () {
		notecount = 0;
		note();

		// Unity defers this to the end of the frame, after note has spawned everything.
		Destroy(this.gameObject);
	}
	
	void Update () {
	
	}

	void note () {
		data = CSVRead.Csvread(csv);
		for (int i=0;i<144;i++) {
			// Column 3 picks the note kind, and columns 0, 1 and 2 are the L, C and R lanes. The
			// first match in the chain wins, so a row with "1" in both L and R spawns only on L. A
			// "2" places the note 4 units higher.
			if(data[i][3] == "note"){
				if(data[i][0] == "1"){
					temp = Instantiate (noteCreateLR, new Vector3(L.transform.position.x,L.transform.position.y,L.transform.position.z), transform.rotation) as GameObject;
					temp.name = notecount.ToString();
					temp.transform.parent = notes;
				}
				else if(data[i][1] == "1"){
					temp = Instantiate (noteCreate, new Vector3(C.transform.position.x,C.transform.position.y,C.transform.position.z), transform.rotation) as GameObject;
					temp.name = notecount.ToString();
					temp.transform.parent = notes;
				}
				else if(data[i][2] == "1"){
					temp = Instantiate (noteCreateLR, new Vector3(R.transform.position.x,R.transform.position.y,R.transform.position.z), transform.rotation) as GameObject;
					temp.name = notecount.ToString();
					temp.transform.parent = notes;
				}
				else if(data[i][0] == "2"){
					temp = Instantiate (noteCreateLR, new Vector3(L.transform.position.x,L.transform.position.y + 4,L.transform.position.z), transform.rotation) as GameObject;
					temp.name = notecount.ToString();
					temp.transform.parent = notes;
				}
				else if(data[i][1] == "2"){
					temp = Instantiate (noteCreate, new Vector3(C.transform.position.x,C.transform.position.y + 4,C.transform.position.z), transform.rotation) as GameObject;
					temp.name = notecount.ToString();
					temp.transform.parent = notes;
				}
				else if(data[i][2] == "2"){
					temp = Instantiate (noteCreateLR, new Vector3(R.transform.position.x,R.transform.position.y + 4,R.transform.position.z), transform.rotation) as GameObject;
					temp.name = notecount.ToString();
					temp.transform.parent = notes;
				}
				// This runs even when no lane matched, so a name number can be skipped: rows
				// note/L, note/none, note/C name their notes 0 and 2.
				notecount ++;
			}
			else if(data[i][3] == "noteblofish"){
				if(data[i][0] == "1"){
					temp = Instantiate (noteblofish, new Vector3(L.transform.position.x,L.transform.position.y - 1,L.transform.position.z), transform.rotation) as GameObject;
					temp.name = notecount.ToString();
					temp.transform.parent = notes;
				}
				else if(data[i][1] == "1"){
					temp = Instantiate (noteblofish, new Vector3(C.transform.position.x,C.transform.position.y - 1,C.transform.position.z), transform.rotation) as GameObject;
					temp.name = notecount.ToString();
					temp.transform.parent = notes;
				}
				else if(data[i][2] == "1"){
					temp = Instantiate (noteblofish, new Vector3(R.transform.position.x,R.transform.position.y - 1,R.transform.position.z), transform.rotation) as GameObject;
					temp.name = notecount.ToString();
					temp.transform.parent = notes;
				}
				notecount ++;
			}
			// Column 5 is checked separately from the note columns, so one row can spawn both a
			// note and an event trigger, always at the C marker.
			if (data[i][5] == "blofish") {
				temp = Instantiate (blofish, new Vector3 (C.transform.position.x, C.transform.position.y, C.transform.position.z), transform.rotation) as GameObject;
				temp.name = "BlofishTrigger";
				temp.transform.parent = notes;
			}
			if (data[i][5] == "hitfloor") {
				temp = Instantiate (hitfloor, new Vector3 (C.transform.position.x, C.transform.position.y, C.transform.position.z), transform.rotation) as GameObject;
				temp.name = "HitFloorTrigger";
				temp.transform.parent = notes;
			}
			if (data[i][5] == "angry") {
				temp = Instantiate (SquidTypeChanger, new Vector3 (C.transform.position.x, C.transform.position.y, C.transform.position.z), transform.rotation) as GameObject;
				temp.name = "SquidTypeChanger";
				temp.transform.parent = notes;
			}
			// Sets the rotation for the next row's Instantiate calls: 144 × -2.5 = -360.
			transform.RotateAround(Vector3.zero, Vector3.up, -2.5f);
		}
	}
}
