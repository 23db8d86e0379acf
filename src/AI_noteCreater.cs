/*
 * Builds the whole chart in one pass at scene start. It reads the easy or hard CSV and, for each
 * row, spawns a note, crab or event trigger at the spawner's current pose. It then steps the
 * spawner up and around the origin, so the rows lie on a spiral. Awake zeroes the static
 * notecount, note fills it, and the spawner then destroys itself. AI_Level02 later reads notecount
 * and finds the notes by the index names given here.
 */
using UnityEngine;

public class AI_noteCreater : MonoBehaviour {
	
	public GameObject center;
	public GameObject inkTrigger;
	public GameObject televisionCreater;
	public GameObject canCreater;
	public GameObject squidCreater;
	public GameObject hermitCrab;
    public Transform notes;
    
    GameObject temp;

    public GameObject noteCreate;
    public GameObject noteCreateLR;
    public TextAsset easycsv;
    public TextAsset csv;
    public GameObject R;
    public GameObject L;
    /// <summary>
    /// The starting size does not matter: note replaces the array with whatever Csvread returns.
    /// </summary>
    public string[][] data = new string[618][];
    /// <summary>
    /// Running count of notes and crabs that also names each one; it is static so AI_Level02 can
    /// size its lookup.
    /// </summary>
    public static int notecount = 0;
    void Awake() {
        // Reset here because a static value survives scene reloads.
        notecount = 0;
    }
	void Start () {
        note();
        Destroy(gameObject);
	}
	
	void Update () {
	
	}
	
	void note(){
        // isHard picks the hard chart; AI_Level02 reads the same key for its divisor.
        if (PlayerPrefs.GetInt("isHard") == 1) {
            data = CSVRead.Csvread(csv);
        } else {
            data = CSVRead.Csvread(easycsv);
        }

		// Requires at least 617 rows of at least five columns each.
		for (int i = 0; i < 617; i++) {

			// Column 3 gives the kind, and columns 0, 1 and 2 are the left, centre and right
			// lanes. Value 1 places the note at ground level and 2 places it 4 units higher. All
			// lanes are checked for 1 before any lane for 2, and the first match wins.
			if(data[i][3] == "note"){
				if(data[i][0] == "1"){
                    temp = Instantiate(noteCreateLR, new Vector3(L.transform.position.x, L.transform.position.y, L.transform.position.z), transform.rotation) as GameObject;
                    temp.name = AI_noteCreater.notecount.ToString();
                    temp.transform.parent = notes;	
				}else if(data[i][1] == "1"){
                    temp = Instantiate(noteCreate, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation) as GameObject;
                    temp.name = AI_noteCreater.notecount.ToString();
                    temp.transform.parent = notes;
				}else if(data[i][2] == "1"){
                    temp = Instantiate(noteCreateLR, new Vector3(R.transform.position.x, R.transform.position.y, R.transform.position.z), transform.rotation) as GameObject;
                    temp.name = AI_noteCreater.notecount.ToString();
                    temp.transform.parent = notes;
				}else if(data[i][0] == "2"){
                    temp = Instantiate(noteCreateLR, new Vector3(L.transform.position.x, L.transform.position.y + 4, L.transform.position.z), transform.rotation) as GameObject;
                    temp.name = AI_noteCreater.notecount.ToString();
                    temp.transform.parent = notes;
				}else if(data[i][1] == "2"){
                    temp = Instantiate(noteCreate, new Vector3(transform.position.x, transform.position.y + 4, transform.position.z), transform.rotation) as GameObject;
                    temp.name = AI_noteCreater.notecount.ToString();
                    temp.transform.parent = notes;
				}else if(data[i][2] == "2"){
                    temp = Instantiate(noteCreateLR, new Vector3(R.transform.position.x, R.transform.position.y + 4, R.transform.position.z), transform.rotation) as GameObject;
                    temp.name = AI_noteCreater.notecount.ToString();
                    temp.transform.parent = notes;
				}

                // Incremented once per note row after the name is taken, so names start at 0.
                notecount++;
			}
			
			else if(data[i][3] == "crab"){
				if(data[i][0] == "1"){
                    // Crabs sit 2 units below the lane spawn point and share the note numbering.
                    temp = Instantiate(hermitCrab, new Vector3(L.transform.position.x, L.transform.position.y - 2, L.transform.position.z), transform.rotation) as GameObject;
                    temp.name = AI_noteCreater.notecount.ToString();
                    temp.transform.parent = notes;				
				}else if(data[i][1] == "1"){
                    temp = Instantiate(hermitCrab, new Vector3(transform.position.x, transform.position.y - 2, transform.position.z), transform.rotation) as GameObject;
                    temp.name = AI_noteCreater.notecount.ToString();
                    temp.transform.parent = notes;				
				}else if(data[i][2] == "1"){
                    temp = Instantiate(hermitCrab, new Vector3(R.transform.position.x, R.transform.position.y - 2, R.transform.position.z), transform.rotation) as GameObject;
                    temp.name = AI_noteCreater.notecount.ToString();
                    temp.transform.parent = notes;				
				}

                notecount++;
			}
			
			// Column 4 adds an event trigger at the centre point regardless of column 3; each gets
			// the name that the behaviours checking those names test.
			if(data[i][4] == "can"){
                temp = Instantiate(canCreater, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation) as GameObject;
                temp.name = "canCreater";
                temp.transform.parent = notes;			
			}else if(data[i][4] == "television"){
                temp = Instantiate(televisionCreater, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation) as GameObject;
                temp.name = "televisionCreater";
                temp.transform.parent = notes;			
			}else if(data[i][4] == "squid"){
                temp = Instantiate(squidCreater, new Vector3(transform.position.x ,transform.position.y, transform.position.z), transform.rotation) as GameObject;
                temp.name = "squidCreater";
                temp.transform.parent = notes;		
			}else if(data[i][4] == "ink"){
                temp = Instantiate(inkTrigger,new Vector3(transform.position.x, transform.position.y, transform.position.z),transform.rotation) as GameObject;
                temp.name = "ink";
                temp.transform.parent = notes;	
			}
			// Each row climbs 0.75 units and turns 11.25 degrees about the origin. So 32 rows make
			// one full turn 24 units higher, the same 24-unit band AI_Level02.rendercheck uses for
			// notes.
			transform.position = new Vector3(transform.position.x,transform.position.y + 0.75f, transform.position.z);	
			transform.RotateAround (Vector3.zero, Vector3.up, -11.25f );
		}
	}
}
