/*
 * Shows a maintenance notice; closing it opens an external web page and quits the application.
 */
using UnityEngine;

public class MaintenanceDialogManager : MonoBehaviour
{	
	//ダイアログ開く
	public void startDialog()
	{
		transform.gameObject.SetActive( true );
	}

	public void OnClose()
	{
		Application.OpenURL( "http://www.game-studio.example/" );
		Application.Quit();
	}
}
