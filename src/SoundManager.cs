/*
 * Loads the sound and music flags from PlayerPrefs in Awake, storing 1 as the default when a key
 * is missing, and plays the "music" object if music is on.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static bool soundOn=true;
	public static bool musicOn=true;

	void Awake () {
		if(PlayerPrefs.HasKey("soundOn"))
		soundOn=PlayerPrefs.GetInt("soundOn")==1;
		else
		{
			soundOn=true;
			PlayerPrefs.SetInt("soundOn",1);
			
		}
		
		if(PlayerPrefs.HasKey("musicOn"))
			musicOn=PlayerPrefs.GetInt("musicOn")==1;
		else
		{
			musicOn=true;
			PlayerPrefs.SetInt("musicOn",1);
		}
		PlayerPrefs.Save();


		if(musicOn)
		{
			GameObject.Find("music").audio.Play();
		}
	}
}
