using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using System.Collections.Generic;

public class HomeMonsterTests : IDisposable
{
	readonly GameServer.Host server;
	readonly ITestOutputHelper output;

	public HomeMonsterTests(ITestOutputHelper output)
	{
		this.output = output;
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = GameServer.Host.Start(port, Path.Combine(AppContext.BaseDirectory, "data"));
		WebApiManager.WEBAPI_URL = server.BaseUrl;
	}

	public void Dispose() { server.Dispose(); }

	static void RunUntil(Func<bool> done, int max = 2000)
	{
		for (int i = 0; i < max && !done(); i++) {
			Host.RunFrame();
			Thread.Sleep(2);
		}
	}

	[Fact]
	public void Probe()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "home1-probe");
		Configure.Parse("Url.Download=" + server.BaseUrl + "/download");
		Scenes.Register();
		Application.LoadLevel("00_Initialize");
		Host.Run(2f);
		bool listed = false, downloaded = false;
		FileManager.FileDownloader.Instance.DownloadVersionList(() => listed = true);
		RunUntil(() => listed);
		FileManager.FileDownloader.StartDownload(ok => downloaded = ok);
		RunUntil(() => downloaded);
		bool bound = false, ready = false;
		new GameObject("MasterDataManager").AddComponent<MasterDataManager>().BindDataAsync(() => bound = true);
		RunUntil(() => bound);
		output.WriteLine("downloaded " + downloaded + " bound " + bound);
		var api = WebApiManager.Instance;
		api.Login(() => api.GetAll(() => ready = true));
		RunUntil(() => ready);
		output.WriteLine("ready " + ready);
		Application.LoadLevel("02_Home");
		Host.Run(5f);
		var hm = HomeManager.instance;
		output.WriteLine("home " + (hm != null));
		output.WriteLine("==== monster menu");
		FooterButtonManager.instance.OnChangeButton("ButtonSprite(03_Monster)");
		Host.Run(1f);
		hm._monsterManager.SetListMode();
		Host.Run(1f);
		output.WriteLine(hm._monsterManager.labelBox.text + " / " + hm.spriteHeaderLabel.text);
		foreach (var b in hm._monsterManager.GetComponentsInChildren<MonsterButton>()) output.WriteLine(b.name + " " + b.Fang?.Name);
	}
}
