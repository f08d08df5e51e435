/*
 * Each test gets its own server on a free loopback port, and the manager's URL and persistent data
 * path point at it; disposing the test stops the server. The tests cover a login followed by a
 * request, a refused request, and the full startup order: list, download, bind masters, log in,
 * then GetAll.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using Xunit;

// WebApiManager against the server stand-in, started in-process on a free 127.0.0.1 port.
public class WebApiManagerTests : IDisposable
{
	readonly GameServer.Host server;

	public WebApiManagerTests()
	{
		// Port 0 makes the system choose a free port. The probe is stopped before the server
		// starts so that the server can bind that port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = GameServer.Host.Start(port, Path.Combine(AppContext.BaseDirectory, "data"));
		WebApiManager.WEBAPI_URL = server.BaseUrl;
		UnityEngine.Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "webapi-tests-" + Path.GetRandomFileName());	// downloads of this test only, not a folder another run shares
	}

	public void Dispose() { server.Dispose(); }

	static void RunUntil(Func<bool> done) { BehindTheCheck.RunUntil(done); }

	[Fact]
	public void LoginThenRequestComesBackWithTheServersAnswer()
	{
		var api = WebApiManager.Instance;
		JToken answer = null;
		// The request is sent only from Login's callback, so it runs once the login is done. The 5
		// sent is added on the server, and the server answers with 1005.
		api.Login(() => api.Request("user/add", new JObject { { "gold", 5 } }, res => answer = res));
		RunUntil(() => answer != null);
		Assert.Equal(WebApiManager.ApiState.Ready, WebApiManager.State);
		Assert.Equal(1005, (int)answer["gold"]);
	}

	[Fact]
	public void ARefusedRequestHandsTheStatusToTheErrorCallback()
	{
		int code = -1;
		// Nothing logs in first. The success callback sets 200, so only the error path can give
		// 401.
		WebApiManager.Instance.Request("no/such/path", null, res => code = 200, c => code = c);
		RunUntil(() => code != -1);
		Assert.Equal(401, code);
	}

	[Fact]
	public void DownloadedMastersAndGetAllMakeTheUserReady()
	{
		Configure.Parse("Url.Download=" + server.BaseUrl + "/download");
		bool listed = false, downloaded = false, bound = false, ready = false;
		var downloader = FileManager.FileDownloader.Instance;
		// Each step waits for the one before it: the version list, then the files, then the master
		// bind, then login and GetAll.
		downloader.CheckCacheList(() => downloader.DownloadVersionList(() => listed = true));	// the table of this folder's downloads read first, as Managers.CheckDownload reads it
		RunUntil(() => listed);
		FileManager.FileDownloader.StartDownload(ok => downloaded = ok);
		RunUntil(() => downloaded);
		new UnityEngine.GameObject("MasterDataManager").AddComponent<MasterDataManager>().BindDataAsync(() => bound = true);
		RunUntil(() => bound);
		var api = WebApiManager.Instance;
		api.Login(() => api.GetAll(() => ready = true));
		RunUntil(() => ready);
		Assert.True(UserData.Instance.IsReady);
		Assert.Equal(new[] { "ファングA", "ファングB", "ファングC" }, UserData.Instance.Fangs.Select(f => f.Name));
		// The equipped fang is the same object as the owned one.
		Assert.Same(UserData.Instance.Fangs[0], UserData.Instance.EquipFangs[0]);
	}
}
