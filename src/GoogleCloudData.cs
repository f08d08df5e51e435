/*
 * Implements ICloudData on Google Play Games. Setup turns on the platform and starts sign-in.
 * LoadState requests slot 0 with this object as the listener, and the callbacks only log what
 * happened. On a save conflict it keeps the local bytes.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GoogleCloudData : ICloudData, OnStateLoadedListener {

	public override void Setup(){
		Debug.Log ("Setup");
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate ();

		// The sign-in result is only logged and is not stored anywhere.
		Social.localUser.Authenticate((bool success) => {
			Debug.Log("Authenticate:"+success);
		});
	}

	public override void EndApplication(){
		Debug.Log ("EndApplication");
		((PlayGamesPlatform)Social.Active).SignOut ();
	}

	public override void SaveState(){
	}
	
	public void OnStateSaved(bool success,int slot){
		Debug.Log("OnStateSaved:"+success);
	}
	
	public override void LoadState(){
		
		// Slot 0 is the only slot requested here.
		int slot;
		slot = 0;
		
		((PlayGamesPlatform)Social.Active).LoadState (slot, this);
	}
	
	public void OnStateLoaded(bool success,int slot,byte[] data){
		Debug.Log("OnStateLoaded:"+success);
	}
	
	public byte[] OnStateConflict(int slot,byte[] local,byte[] server){
		Debug.Log("OnStateConflict");
		// Returning local makes this device's copy win over the server copy.
		return local;	
	}
}
