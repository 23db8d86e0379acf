/*
 * Lays out random trash pieces from a 144-row CSV once, then destroys its own object. For each
 * row, a "1" in column 0, 1 or 2 spawns a randomly chosen trash prefab at the L, center or R
 * marker. This object then turns 2.5 degrees about world Y. All three lanes are checked
 * independently, so one row can fill every lane.
 */
using UnityEngine;

public class AI_Level06PathCreater : MonoBehaviour {
	public TextAsset csv;
	public GameObject center;
	public GameObject R;
	public GameObject L;
	private int trashIndex;
	public Transform road;
	private GameObject temp;
	public GameObject[] trash;
	public string[][] data = new string[144][];
	public static int roadcount = 0;

	void Start () {
		roadGen();

		Destroy(this.gameObject);
	}
	
	void Update () {
	
	}
	void roadGen () {
		data = CSVRead.Csvread(csv);
		// Reset because the counter is static and would otherwise carry over from a previous load.
		roadcount = 0;
		
		for (int i = 0;i < 144;i ++) {
			if (data [i][0] == "1"){
				// The integer Random.Range excludes its upper bound, so this gives 0 to 3 and
				// trash needs at least four entries. The second call adds a random quarter turn to
				// the marker's yaw.
				trashIndex = Random.Range(0,4);
				temp = Instantiate (trash[trashIndex], new Vector3 (L.transform.position.x,L.transform.position.y,L.transform.position.z), Quaternion.Euler (270,L.transform.eulerAngles.y + Random.Range(0,4) * 90,0)) as GameObject;
				temp.name = roadcount.ToString();
				temp.transform.parent = road;
				roadcount ++;
			}
			if (data [i][1] == "1"){
				trashIndex = Random.Range(0,4);
				temp = Instantiate (trash[trashIndex], new Vector3 (center.transform.position.x,center.transform.position.y,center.transform.position.z), Quaternion.Euler (270,center.transform.eulerAngles.y + Random.Range(0,4) * 90,0)) as GameObject;
				temp.name = roadcount.ToString();
				temp.transform.parent = road;
				roadcount ++;
			}
			if (data [i][2] == "1"){
				trashIndex = Random.Range(0,4);
				temp = Instantiate (trash[trashIndex], new Vector3 (R.transform.position.x,R.transform.position.y,R.transform.position.z), Quaternion.Euler (270,R.transform.eulerAngles.y + Random.Range(0,4) * 90,0)) as GameObject;
				temp.name = roadcount.ToString();
				temp.transform.parent = road;
				roadcount ++;
			}
			transform.RotateAround(Vector3.zero, Vector3.up, -2.5f);
		}
	}
}
