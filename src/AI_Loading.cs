using UnityEngine;

/// <summary>
/// The Loading scene: opens the map when ToLoad says so, otherwise the level that "Current" names.
/// </summary>
public class AI_Loading : MonoBehaviour {
	/// <summary>
	/// "Map" opens the map; it is cleared on the way, so the next Loading starts a level.
	/// </summary>
	public static string ToLoad = string.Empty;
	/// <summary>
	/// Raised by the back key while loading; the map opens instead.
	/// </summary>
	public static bool isBack;
	private AsyncOperation async;

	/// <summary>
	/// A back key raised too late for the last Loading is dropped.
	/// </summary>
	void Start () {
		isBack = false;
	}

	void Update () {
		if(async != null){
			return;
		}
		if(isBack || ToLoad == "Map"){
			isBack = false;
			ToLoad = string.Empty;
			async = Application.LoadLevelAsync("Map");
			return;
		}
		// "Current" is saved by the map and the levels: 1-4 and 6 are levels, 8 the intro story
		// and 9 the ending story.
		switch(PlayerPrefs.GetInt("Current")){
		case 1:
			async = Application.LoadLevelAsync("Level01");
			break;
		case 2:
			async = Application.LoadLevelAsync("Level02");
			break;
		case 3:
			async = Application.LoadLevelAsync("Level03");
			break;
		case 4:
			async = Application.LoadLevelAsync("Level04");
			break;
		case 6:
			async = Application.LoadLevelAsync("Level06");
			break;
		case 8:
			async = Application.LoadLevelAsync("Start");
			break;
		case 9:
			async = Application.LoadLevelAsync("EndingStory");
			break;
		}
	}
}
