/*
 * Each frame reads the Sound Status preference and activates SoundOff only when it equals the
 * string True, deactivating it otherwise.
 */
using UnityEngine;

public class bomb_sound : MonoBehaviour {
	
	
	public GameObject SoundOff;
	
	
	// Update is called once per frame
	public virtual void Update () {
	
	string play_sound = PlayerPrefs.GetString("Sound Status");
	
		if (play_sound == "True")
		{	
			SoundOff.SetActive(true);
		}

		else
		{
		SoundOff.SetActive(false);
		}
	
	
	}
}
