/*
 * Shows this dialog object on request; closing it quits the application.
 */
using UnityEngine;

public class AccountLockDialogManager : MonoBehaviour {

	public void startDialog()
	{ 
		gameObject.transform.gameObject.SetActive(true);
	}

	public void OnClose(){
		Application.Quit();
	}
}
