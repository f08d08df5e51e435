/*
 * Sets the volume of a UIPlaySound on the same object at start, using the saved volume for the
 * chosen type: BGM, SE or VOICE, each defaulting to 1.0.
 */
using UnityEngine;
using PellevoLib.CS;
using PlayerPrefs = PellevoLib.CS.PlayerPrefs;

public class UIPlaySoundVolume : MonoBehaviour
{
    #region Enums
	/// <summary>
	/// NONE, the default, leaves the UIPlaySound volume unchanged; without a UIPlaySound the
	/// component does nothing.
	/// </summary>
	public enum TargetType
	{
		[EnumLabel("未設定")]
		NONE,
		
		/// <summary>
		/// BGM
		/// </summary>
		[EnumLabel("BGM")]
		BGM = 1, 

		/// <summary>
		/// SE
		/// </summary>
		[EnumLabel("SE")]
		SE = 2,
		
		/// <summary>
		/// VOICE
		/// </summary>
		[EnumLabel("VOICE")]
		VOICE = 3,
	}
    #endregion

    #region Variables
	[EnumLabel("ボリューム設定")]
	public TargetType targetType = TargetType.NONE;
	#endregion

	private void Start()
	{
		UIPlaySound uiPlaySound = GetComponent<UIPlaySound>();
		
		if (uiPlaySound != null) {
		    if (targetType == TargetType.BGM) {
		         
		        float volume = PlayerPrefs.GetFloat("volumeBGM", 1.0f);
		        uiPlaySound.volume = volume;	        
		    }
		    else if (targetType == TargetType.SE) {
		
		        float volume = PlayerPrefs.GetFloat("volumeSE", 1.0f);
		        uiPlaySound.volume = volume;
		    }
		    else if (targetType == TargetType.VOICE) {
		        
		        float volume = PlayerPrefs.GetFloat("volumeVOICE", 1.0f);
		        uiPlaySound.volume = volume;
		    }
		
		}
	}
	
}
