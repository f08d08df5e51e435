using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The scenes after the boot, tried behind the piracy check: a test boots 00_Initialize as the program does
// (start/'s scenes, the server stand-in in-process), runs it until the check has stopped it with the login and
// downloads done, and only then loads a later scene itself.
public static class BehindTheCheck
{
	static GameServer.Host server;
	static string folder;

	// The server stand-in, started on a free port the first time it is asked for.
	public static string ServerUrl {
		get {
			if (server == null) {
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				server = GameServer.Host.Start(port, Path.Combine(AppContext.BaseDirectory, "data"));
			}
			return server.BaseUrl;
		}
	}

	// The settings pointed at a server (the API, and its download folder unless another is given).
	public static void PointAt(string url, string download = null)
	{
		Configure.Parse("Url.WebApi=" + url + "\nUrl.Download=" + (download ?? url + "/download"));
		WebApiManager.WEBAPI_URL = url;
	}

	// A fresh install booted (no objects, PlayerPrefs or downloads of an earlier test, a new device on the server),
	// or with newInstall false the same install started again.
	public static void Boot(bool newInstall = true)
	{
		PointAt(ServerUrl);
		Fresh("00_Initialize", newInstall);
		RunUntil(() => WebApiManager.State == WebApiManager.ApiState.Ready && Checked());
		Assert.Equal(WebApiManager.ApiState.Ready, WebApiManager.State);
		Assert.True(Checked());
		Assert.True(File.Exists(FileManager.FileIOManager.CachePath + "versionlist.json"));
		Assert.Equal("00_Initialize", Application.loadedLevelName);	// the check stopped it: no title
	}

	// the boot's download check done: InitializeManager's status 9 (nothing to download) or 7 (downloaded), where
	// only the piracy check keeps it from going on to the title
	static bool Checked()
	{
		var boot = UnityEngine.Object.FindObjectOfType<InitializeManager>();
		var status = boot == null ? 0 : (int)typeof(InitializeManager).GetField("status", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(boot);
		return status == 7 || status == 9;
	}

	// A scene loaded as the program's first, with no objects of an earlier test and (newInstall) a new folder for
	// PlayerPrefs and downloads.
	public static void Fresh(string scene, bool newInstall = true)
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
			if (go.transform.parent == null) UnityEngine.Object.DestroyImmediate(go);
		if (newInstall) {
			if (folder != null && Directory.Exists(folder)) Directory.Delete(folder, true);
			folder = Path.Combine(Path.GetTempPath(), "behind-the-check-" + Guid.NewGuid().ToString("N"));
			Application.persistentDataPath = folder;
		}
		WebApiManager.Clear();
		// the program's own singletons made anew, as a start of the program makes them (a dungeon start of an earlier
		// test left its fangs to drop in GameManagerParam, a result its data in ResultData)
		foreach (Type type in new[] { typeof(UserData), typeof(GameManagerParam), typeof(ResultData), typeof(PVPManagerParam), typeof(FangBackupData) })
			typeof(PellevoLib.CS.Singleton<>).MakeGenericType(type).GetField("instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
		Scenes.Register();
		Load(scene);
	}

	// The objects kept across scenes go with the test, so that the next test makes its own.
	public static void End()
	{
		Host.RegisterScene("test_empty", () => { });
		Fresh("test_empty");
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
		Tap("_TitleManager/Button(Start)");
		if (newUser) {
			Assert.True(title.dialogKiyaku.activeSelf);
			Tap("_TitleManager/dialogKiyaku/Button(Agree)");
		}
		RunUntil(() => Application.loadedLevelName == "02_Home");
		Assert.Equal("02_Home", Application.loadedLevelName);
		RunUntil(() => (!HomeManager.instance.loadingObject.activeSelf || HomeManager.instance.panelInfoWeb.activeSelf) && !HomeManager.instance.changeScene.gameObject.activeSelf);	// home has come up (or shows the day's news over its loading)
	}

	// Home with the day's login bonus taken on an earlier start, the day's news closed, and its footer waiting for a tap.
	public static void HomeAtTheFooter()
	{
		Ask("user/login_bonus");
		Home();
		Tap("_HomeManager/panelInfoWeb/Button(Close)");
		RunUntil(() => FooterButtonManager.instance.footerButton.All(b => b.GetComponent<UIButton>().isEnabled));
	}

	// The server's own answer for this user.
	public static JToken Ask(string path, JObject param = null)
	{
		JToken answer = null;
		WebApiManager.Instance.Request(path, param, res => answer = res);
		RunUntil(() => answer != null);
		return answer;
	}

	// A touch on the active button at that path once it is shown, as NGUI sends it.
	public static void Tap(string path)
	{
		RunUntil(() => GameObject.Find(path) != null);
		GameObject button = GameObject.Find(path);
		Assert.True(button != null, path);
		button.SendMessage("OnClick");
	}

	// Frames until done, for at most 20 s of real time (each frame comes once the web requests before it are answered).
	public static void RunUntil(Func<bool> done)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew();
		while (!done() && clock.Elapsed.TotalSeconds < 20) Host.RunFrame();
	}
}
