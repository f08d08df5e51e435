using System.Linq;
using UnityEngine;
using Xunit;

// 03_Game's item menu and the buttons beside it, in a dungeon entered by home's dungeon select as GameRunTests enter it:
// the sort and the bag's pages, an item told by the fairy and the shot, the fang side (the fang menu, a fang's status
// closed and its use, the switch between the item and fang panels) and the mini map's lock.
public class ItemMenuTests : System.IDisposable
{
	public void Dispose() { BehindTheCheck.End(); }

	static ItemMenuManager Menu { get { return GameRunTests.Game._itemManager; } }

	// the names on the item menu's bag buttons shown, in their order
	static string[] Names()
	{
		return Enumerable.Range(0, Menu.maxBagSize)
			.Select(i => GameObject.Find("ItemMenuManager/itemListManager/ItemButtonLine" + i / 2 + "/Button(" + i % 2 + ")"))
			.Where(button => button != null).Select(button => button.GetComponent<WarehouseButton>().labelItemName.text).ToArray();
	}

	[Fact]
	public void TheSortButtonOrdersTheBagByItsItemsAndThePageButtonsTurnItsPages()
	{
		GameRunTests.EnterDungeon();
		GameRunTests.Press(5);	// onto the stone
		GameRunTests.Press(3);	// onto the herb
		GameRunTests.OpenTheItemMenu();
		Assert.Equal(new[] { "Stone", "Herb" }, Names());	// as picked up

		GameRunTests.Tap("ItemMenuManager/itemSortButton");
		Assert.Equal(new[] { "Herb", "Stone" }, Names());	// by the items' sort ids

		GameRunTests.Tap("ItemMenuManager/panelItem/Button(Page2)");
		Assert.Empty(Names());	// a bag holds 8 items, a page's worth: the second page is empty
		GameRunTests.Tap("ItemMenuManager/panelItem/Button(Page1)");
		Assert.Equal(new[] { "Herb", "Stone" }, Names());
	}

	[Fact]
	public void TheShotButtonClosesTheMenuOnTheItemChosenAndShootsOnlyArrows()
	{
		GameRunTests.EnterDungeon();
		GameRunTests.Press(5);	// onto the stone
		GameRunTests.OpenTheItemMenu();
		GameRunTests.Tap("ItemMenuManager/itemListManager/ItemButtonLine0/Button(0)");
		Assert.True(GameRunTests.Fairy.IsRunning);	// the stone's words
		GameRunTests.CloseTheFairy();

		GameRunTests.Tap("ItemMenuManager/itemShotButton");
		GameRunTests.Played();
		Assert.False(Menu.gameObject.activeSelf);
		Assert.Equal(4, GameRunTests.Player.bag[0].excelId);	// a stone is no arrow: kept, not shot
		Assert.True(GameRunTests.InputOpen);
	}

	[Fact]
	public void TheFangMenuShowsTheFangsWithTheCostAFangsButtonItsStatusClosedByItsCloseAndItsUseClosesTheMenu()
	{
		GameRunTests.EnterDungeon();
		var player = GameRunTests.Player;
		GameRunTests.Tap("UIController/panelMenu/SpriteButton(Fang)");
		Assert.True(Menu.gameObject.activeSelf);
		Assert.True(Menu.panelFang.activeSelf);
		Assert.False(Menu.panelItem.activeSelf);	// the fangs only
		Assert.Equal("コスト " + player.cost + "/" + player.maxCost, Menu.labelCost.text);
		Assert.True(player.cost > 0);	// the equipped fangs' costs

		GameRunTests.Tap("ItemMenuManager/panelFang/Button(Fang)01");
		Assert.True(Menu._detailManager.gameObject.activeSelf);
		Assert.Equal(player.equippedFangs[0].fang.Name, Menu._detailManager.labelName.text);
		GameRunTests.Tap("ItemMenuManager/_detailManager/Button(Close)");
		Assert.False(Menu._detailManager.gameObject.activeSelf);
		Assert.True(Menu.panelFang.activeSelf);	// back to the fangs
		GameRunTests.Tap("ItemMenuManager/panelFang/Button(Fang)01");

		GameRunTests.Tap("ItemMenuManager/_detailManager/Button(Use)");	// within the cost
		Assert.False(Menu.dialogNoCost.activeSelf);
		Assert.False(Menu.gameObject.activeSelf);
		Assert.False(Menu._detailManager.gameObject.activeSelf);
	}

	[Fact]
	public void TheItemMenusFangButtonSlidesTheFangPanelInAndItsItemButtonSlidesTheItemsBack()
	{
		GameRunTests.EnterDungeon();
		GameRunTests.OpenTheItemMenu();
		GameRunTests.Tap("ItemMenuManager/panelItem/Button(Fang)");
		BehindTheCheck.RunUntil(() => !Menu.panelFang.GetComponent<TweenPosition>().enabled);
		Assert.Equal(0f, Menu.panelFang.transform.localPosition.y);
		Assert.Equal(640f, Menu.panelItem.transform.localPosition.y);	// moved up, out of sight

		GameRunTests.Tap("ItemMenuManager/panelFang/Button(Item)");
		BehindTheCheck.RunUntil(() => !Menu.panelItem.GetComponent<TweenPosition>().enabled);
		Assert.Equal(0f, Menu.panelItem.transform.localPosition.y);
		Assert.Equal(640f, Menu.panelFang.transform.localPosition.y);
	}

	[Fact]
	public void TheMiniMapsLockButtonShowsAndHidesItsMark()
	{
		GameRunTests.EnterDungeon();
		var mark = Object.FindObjectOfType<UIController>().miniMapLockMark;
		Assert.False(mark.activeSelf);	// a floor begins unlocked
		GameRunTests.Tap("UIController/panelMenu/SpriteButton(LockMiniMap)");
		Assert.True(mark.activeSelf);
		GameRunTests.Tap("UIController/panelMenu/SpriteButton(LockMiniMap)");
		Assert.False(mark.activeSelf);
	}
}
