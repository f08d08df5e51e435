/*
 * Plays the attached AudioSource on start unless the saved voice volume is exactly 0; an unset
 * volume counts as 1.
 */
using UnityEngine;
using PellevoLib.CS;
using PlayerPrefs = PellevoLib.CS.PlayerPrefs;

public class PellevoVoice : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float volumeVoice = PlayerPrefs.GetFloat ( "volumeVOICE", 1.0f );
		if ( volumeVoice != 0 ) {
			AudioSource _source = GetComponent<AudioSource>();
			_source.Play();
		}			
	}
}
