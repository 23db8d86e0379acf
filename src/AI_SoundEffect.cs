using UnityEngine;

/// <summary>
/// Plays the hit sound chosen in the settings once each time soundPlay is raised.
/// </summary>
public class AI_SoundEffect : MonoBehaviour {
	public static bool soundPlay;
	/// <summary>
	/// Volume 1 to 9, saved as "Volume".
	/// </summary>
	public static int soundVolume = 9;
	/// <summary>
	/// The ten hit sounds, picked by AI_ScoreSystem.id.
	/// </summary>
	public AudioClip[] sounds;

	void Update () {
		if(soundPlay){
			audio.PlayOneShot(sounds[AI_ScoreSystem.id], soundVolume / 9.0f);
			soundPlay = false;
		}
	}
}
