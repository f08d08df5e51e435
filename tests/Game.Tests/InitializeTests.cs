/*
 * Boots 00_Initialize with either the API server or the download server pointed at a closed port,
 * and checks the error each one shows. It then points back at ServerUrl and taps the button on the
 * error to see the boot recover.
 */
using UnityEngine;
using Xunit;

// The boot scene's error paths: what InitializeManager shows when the server stand-in can't be reached.
public class InitializeTests : System.IDisposable
{
	public void Dispose() { BehindTheCheck.End(); }

	const string Nobody = "http://127.0.0.1:9";	// a port where nothing listens

	[Fact]
	public void WithNoServerTheLoginErrorIsShownAndItsRetryLogsIn()
	{
		// Set before Fresh so that the scene's first login already goes to the closed port.
		BehindTheCheck.PointAt(Nobody);
		BehindTheCheck.Fresh("00_Initialize");
		BehindTheCheck.RunUntil(() => GameObject.Find("CommonDialog") != null);	// the login's error opened it
		var dialog = CommonDialog.Instance;
		Assert.Equal("サーバーとの通信エラーが発生しました。", dialog.labelMessage.text);
		Assert.Equal(WebApiManager.ApiState.Error, WebApiManager.State);

		BehindTheCheck.PointAt(BehindTheCheck.ServerUrl);	// the server stand-in started
		// SendMessage calls the button's OnClick directly, as a tap would.
		GameObject.Find("CommonDialog/Button0").SendMessage("OnClick");	// リトライ
		BehindTheCheck.RunUntil(() => WebApiManager.State == WebApiManager.ApiState.Ready);
		Assert.Equal(WebApiManager.ApiState.Ready, WebApiManager.State);
		Assert.False(dialog.gameObject.activeSelf);
	}

	[Fact]
	public void WithNoDownloadServerTheBootScenesErrorDialogOpensAndItsButtonChecksAgain()
	{
		// The API server works; only the second address, the download one, is closed.
		BehindTheCheck.PointAt(BehindTheCheck.ServerUrl, Nobody);
		BehindTheCheck.Fresh("00_Initialize");
		var error = GameObject.Find("_InitializeManager").GetComponent<InitializeManager>().errorMessageObject;
		BehindTheCheck.RunUntil(() => error.activeSelf);
		Assert.True(error.activeSelf);

		BehindTheCheck.PointAt(BehindTheCheck.ServerUrl);
		GameObject.Find("_InitializeManager/errorMessageObject/Button0").SendMessage("OnClick");
		string downloaded = FileManager.FileIOManager.CachePath + "versionlist.json";
		// The downloaded version list appearing in the cache shows that the retried check
		// succeeded.
		BehindTheCheck.RunUntil(() => System.IO.File.Exists(downloaded));
		Assert.False(error.activeSelf);
		Assert.True(System.IO.File.Exists(downloaded));
	}
}
