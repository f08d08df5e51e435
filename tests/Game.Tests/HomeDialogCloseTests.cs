using UnityEngine;
using Xunit;
using static BehindTheCheck;

// Home's dialogs closed by their own buttons once taps have opened them: the normal summon's no-scale dialog,
// the invite reward dialog, the invite dialog's cancel and close, the box expansion's no (and its notice at the box's
// cap) and a dungeon's missions.
public class HomeDialogCloseTests : System.IDisposable
{
	const string BoxExpand = "_HomeManager/_monsterManager/panelTopMenu/Button(BoxExpand)", Expand = "_HomeManager/_monsterManager/DialogBoxExpand";

	public void Dispose()
	{
		Configure.Parse("MonsterBoxMax=1000");
		End();
	}

	static bool Shown(string path) { return GameObject.Find(path) != null; }

	[Fact]
	public void TheNoScaleAndInviteRewardDialogsClose()
	{
		var home = HomeMonsterTests.Home(5);	// the new user's 100 scales spent
		Tap("ButtonSprite(05_Gacha)");
		Tap("_HomeManager/panelGacha/Container/Sprite (general_window)/Button(EnterGachaNormal)");
		Assert.True(home._noScaleDialog.activeSelf);
		Tap("_HomeManager/_noScaleDialog/Button(Close)");
		Assert.False(home._noScaleDialog.activeSelf);

		Tap("_HomeManager/Button(DraFan)");
		Assert.True(home.dialogGetEmerald.gameObject.activeSelf);
		Tap("_HomeManager/dialogGetEmerald/Button(Close)");
		Assert.False(home.dialogGetEmerald.gameObject.activeSelf);
	}

	[Fact]
	public void TheInviteDialogIsCancelledOrClosed()
	{
		var home = HomeMonsterTests.Home();
		Tap("FooterButtonManager/Footer(06_Etc)/ButtonSprite(06_Etc)");
		foreach (string button in new[] { "buttonCancel", "buttonClose" })
		{
			Tap("_HomeManager/panelOption/Button(Invite)");
			Assert.True(home.inviteDialogManager.gameObject.activeSelf);
			Tap("_HomeManager/inviteDialogManager/" + button);
			Assert.False(home.inviteDialogManager.gameObject.activeSelf);
		}
	}

	[Fact]
	public void TheBoxExpansionIsClosedByNoAndShowsItsNoticeOnlyAtTheCap()
	{
		HomeMonsterTests.Home();
		HomeMonsterTests.MonsterMenu();
		var user = UserData.Instance;
		int box = user.MonsterBoxMax;
		Configure.Parse("MonsterBoxMax=" + (box + 1));	// one expansion short of the cap
		Tap(BoxExpand);
		Assert.True(Shown(Expand));
		Assert.False(Shown(Expand + "/objectMonsterBoxMaxLimit"));
		Tap(Expand + "/Button(No)");
		Assert.False(Shown(Expand));

		HomeMonsterTests.MonsterMenu();	// the menu again, from the shop the dialog has gone to
		Tap(BoxExpand);
		Tap(Expand + "/Button(Yes)");
		RunUntil(() => user.MonsterBoxMax != box);
		HomeMonsterTests.MonsterMenu();
		Tap(BoxExpand);
		Assert.True(Shown(Expand + "/objectMonsterBoxMaxLimit"));
		Tap(Expand + "/Button(No)");
		Assert.False(Shown(Expand));
	}

	[Fact]
	public void ADungeonsMissionsAreClosed()
	{
		HomeMonsterTests.Home();
		Tap("ButtonSprite(02_Dungeon)");
		Tap("Area001");
		Tap("_HomeManager/panelDifficultySelect/ScrollView/DungeonNoButtonManager/Dungeon001/challengeButton(Clone)");
		Assert.True(Shown("_HomeManager/dialogChallenge"));
		Tap("_HomeManager/dialogChallenge/Button(Close)");
		Assert.False(Shown("_HomeManager/dialogChallenge"));
	}
}
