using UnityEngine;
using Xunit;

// 04_Result left untouched, after a dungeon entered by home's dungeon select (as GameRunTests enter it) and given up at
// its game over.
public class ResultTests : System.IDisposable
{
	public void Dispose() { BehindTheCheck.End(); }

	[Fact]
	public void TheResultOfAGivenUpRunPlaysToItsEndUntouchedWithItsItemWindowShown()
	{
		GameRunTests.EnterDungeon();
		GameRunTests.StarveAndGiveUp();
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "04_Result");
		var next = GameObject.Find("Camera/Button (Next)").GetComponent<UIButton>();
		BehindTheCheck.RunUntil(() => next.isEnabled);
		Assert.True(next.isEnabled);	// usable at the sequence's end, with no touch
		Assert.Equal(1f, GameObject.Find("ResultManager/windowAddItem").GetComponent<UIWidget>().alpha);	// faded in
		GameRunTests.Home();
	}
}
