using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Rewards reach the user, behind the piracy check, through the game's own screens and the server stand-in: a present
// received from the box, the fangs won in a dungeon, the next dungeon opened by a clear.
public class RewardTests : IDisposable
{
	public void Dispose() { BehindTheCheck.End(); }

	const string PresentList = "_HomeManager/panelPresentBox/Scroll View/Sprite/PresentListManager";

	[Fact]
	public void APresentReceivedInTheBoxIsCreditedAndStaysReadAfterTheNextLogin()
	{
		BehindTheCheck.Boot();
		BehindTheCheck.Home();
		var user = UserData.Instance;
		BehindTheCheck.RunUntil(() => user.IsReady && user.Presents.Count > 0);	// the day's login bonus, as home opens
		var bonus = user.Presents.Single();
		Assert.Equal(1000, bonus.ActionInfo.Gold);
		int gold = user.Gold;

		GameObject.Find("_HomeManager/Button(Present)").SendMessage("OnClick");
		BehindTheCheck.RunUntil(() => GameObject.Find(PresentList).GetComponentsInChildren<PresentButton>().Any(b => b.labelMessage.text == bonus.Message));
		var entry = GameObject.Find(PresentList).GetComponentsInChildren<PresentButton>().Single(b => b.labelMessage.text == bonus.Message);
		Assert.Equal("受信", entry.labelRecieve.text);
		entry.SendMessage("OnClick");
		BehindTheCheck.RunUntil(() => user.Gold != gold);
		Assert.Equal(gold + 1000, user.Gold);	// credited by the server's answer
		Assert.Equal("表示", entry.labelRecieve.text);

		BehindTheCheck.Boot(false);	// the program started again on this device: the user as the server keeps it
		BehindTheCheck.Home();
		user = UserData.Instance;
		BehindTheCheck.RunUntil(() => user.IsReady && user.Presents.Count > 0);
		Assert.Equal(gold + 1000, user.Gold);
		Assert.True(user.Presents.Single(p => p.Id == bonus.Id).Read);
		Assert.Equal(0, user.NewPresent);
	}
}
