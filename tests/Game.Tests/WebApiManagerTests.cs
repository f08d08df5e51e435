using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

// WebApiManager against the server stand-in, started in-process on a free 127.0.0.1 port.
public class WebApiManagerTests : IDisposable
{
	readonly GameServer.Host server;

	public WebApiManagerTests()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = GameServer.Host.Start(port, Path.Combine(AppContext.BaseDirectory, "data"));
		WebApiManager.WEBAPI_URL = server.BaseUrl;
	}

	public void Dispose() { server.Dispose(); }

	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 2000 && !done(); i++) {
			UnityEngine.Host.RunFrame();
			Thread.Sleep(5);
		}
	}

	[Fact]
	public void LoginThenRequestComesBackWithTheServersAnswer()
	{
		var api = WebApiManager.Instance;
		JToken answer = null;
		api.Login(() => api.Request("user/add", new JObject { { "gold", 5 } }, res => answer = res));
		RunUntil(() => answer != null);
		Assert.Equal(WebApiManager.ApiState.Ready, WebApiManager.State);
		Assert.Equal(1005, (int)answer["gold"]);
	}

	[Fact]
	public void ARefusedRequestHandsTheStatusToTheErrorCallback()
	{
		int code = -1;
		WebApiManager.Instance.Request("no/such/path", null, res => code = 200, c => code = c);
		RunUntil(() => code != -1);
		Assert.Equal(401, code);
	}
}
