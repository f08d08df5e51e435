using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The scenes after the boot, tried behind the piracy check: a test boots 00_Initialize as the program does
// (start/'s scenes, the server stand-in in-process), runs it until the check has stopped it with the login and
// downloads done, and only then loads a later scene itself.
public static class BehindTheCheck
{
	static GameServer.Host server;
	static string folder;

	public static string ServerUrl { get { return server.BaseUrl; } }

	// A fresh install booted: no objects, PlayerPrefs or downloads of an earlier test; a new device on the server.
	public static void Boot()
	{
		if (server == null) {
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			server = GameServer.Host.Start(port, Path.Combine(AppContext.BaseDirectory, "data"));
		}
		Configure.Parse("Url.WebApi=" + server.BaseUrl + "\nUrl.Download=" + server.BaseUrl + "/download");
		WebApiManager.WEBAPI_URL = server.BaseUrl;
		Fresh("00_Initialize");
		RunUntil(() => File.Exists(FileManager.FileIOManager.CachePath + "versionlist.json") && FileManager.FileDownloader.RestDownloadSize == 0);
		Host.Run(3f);
		Assert.Equal(WebApiManager.ApiState.Ready, WebApiManager.State);
		Assert.Equal("00_Initialize", Application.loadedLevelName);	// the check stopped it: no title
	}

	// The boot scene loaded with no objects of an earlier test and a new folder for PlayerPrefs and downloads.
	public static void Fresh(string scene)
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
			if (go.transform.parent == null) UnityEngine.Object.DestroyImmediate(go);
		if (folder != null && Directory.Exists(folder)) Directory.Delete(folder, true);
		folder = Path.Combine(Path.GetTempPath(), "behind-the-check-" + Guid.NewGuid().ToString("N"));
		Application.persistentDataPath = folder;
		WebApiManager.Clear();
		Scenes.Register();
		Load(scene);
	}

	public static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Host.RunFrame();
	}

	// 01_Title, once its data is bound and the title waits for a touch.
	public static TitleManager Title()
	{
		Load("01_Title");
		RunUntil(() => TitleManager.Instance != null && TitleManager.Instance.IsBindReady);
		Assert.True(TitleManager.Instance.IsBindReady);
		return TitleManager.Instance;
	}

	// 02_Home with the user logged in, as the title leaves it: a known user (terms accepted on an earlier start)
	// goes straight home; a new one accepts the terms and goes home to the tutorial.
	public static void Home(bool newUser = false)
	{
		if (!newUser) PellevoLib.CS.PlayerPrefs.SetBool("first_boot", true);
		var title = Title();
		title.GotoHome();
		if (newUser) {
			Assert.True(title.dialogKiyaku.activeSelf);
			title.GotoTutorial();
		}
		RunUntil(() => Application.loadedLevelName == "02_Home");
		Assert.Equal("02_Home", Application.loadedLevelName);
	}

	// Frames until done (web requests run on other threads, so a little real time goes by too).
	public static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 2000 && !done(); i++) {
			Host.RunFrame();
			Thread.Sleep(2);
		}
	}
}
