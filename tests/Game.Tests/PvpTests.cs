using System.Linq;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

// 05_Pvp behind the piracy check: the battle asked of the server stand-in is played in the PVP scene to its result.
public class PvpTests
{
	readonly ITestOutputHelper output;
	public PvpTests(ITestOutputHelper output) { this.output = output; }

	[Fact]
	public void Scratch()
	{
		BehindTheCheck.Boot();
		bool bound = false, ready = false;
		new GameObject("MasterDataManager").AddComponent<MasterDataManager>().BindDataAsync(() => bound = true);
		BehindTheCheck.RunUntil(() => bound);
		var api = WebApiManager.Instance;
		api.Login(() => api.GetAll(() => ready = true));
		BehindTheCheck.RunUntil(() => ready);
		JToken battle = null;
		WebApiManager.Instance.Request("pvp/battle", new JObject(), res => battle = res);
		BehindTheCheck.RunUntil(() => battle != null);
		PVPManagerParam.Instance.Mode = PVPManagerParamMode.Battle;
		PVPManagerParam.Instance.History = JsonUtil.Deserialize<PvpHistory>(battle["history"]);
		BehindTheCheck.Load("05_Pvp");
		var pvp = (PVPManager)GameManager.Instance;
		BehindTheCheck.RunUntil(() => pvp.IsStarted());
		output.WriteLine("started " + pvp.IsStarted() + " engine " + RogueLib.PVPEngine.Instance.mainloop + " phase " + RogueLib.PVPEngine.Instance.phase);
		Host.Run(120f);
		output.WriteLine("gameover " + pvp.IsGameOver() + " phase " + RogueLib.PVPEngine.Instance.phase + " turn " + RogueLib.PVPEngine.rule.nowTurn);
		foreach (var n in new[] { "isMove", "is_message_wait", "isFloorStartWait", "isFairyStartWait", "waitFromLuaCoroutine", "reserveEffect", "demoEnemy", "isClear", "is_pvp_pause", "is_disp_result", "gameOverFlag", "isDemo" }) {
			var f = typeof(GameManager).GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) ?? typeof(PVPManager).GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
			output.WriteLine(n + "=" + (f == null ? "?" : f.GetValue(pvp)));
		}
		output.WriteLine("moving " + MapChipManager.Instance.Moveing + " views " + ((System.Collections.IList)typeof(GameManager).GetField("viewCommandList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(pvp)).Count);
		output.WriteLine("result " + Util.UIFindName("Panel(90_ResultDialog)").activeSelf);
	}
}
