using UnityEngine;
using Xunit;

// The tutorial of a new user, behind the piracy check: the test goes home from the title as a new user does.
public class TutorialTests : System.IDisposable
{
	public void Dispose() { BehindTheCheck.End(); }

	[Fact]
	public void ANewUsersHomeOffersTheTutorialAndItRunsToItsEnd()
	{
		BehindTheCheck.Boot();
		BehindTheCheck.Home(newUser: true);
		var home = HomeManager.instance;
		BehindTheCheck.RunUntil(() => home.DialogTutorialConfirmFirst.activeSelf);
		Assert.True(home.DialogTutorialConfirmFirst.activeSelf);

		GameObject.Find("_HomeManager/TutorialConfirmDialog/Button(OK)").SendMessage("OnClick");	// the offer closed starts the tutorial
		Assert.False(home.DialogTutorialConfirmFirst.activeSelf);
		var tutorial = Object.FindObjectOfType<TutorialController>();
		Assert.Equal("TutorialObject00", tutorial.name);
		Assert.Equal(0, TutorialController.tutorialNo);
		BehindTheCheck.RunUntil(() => TutorialController.isTutorial);
		Assert.True(TutorialController.isTutorial);

		BehindTheCheck.RunUntil(() => !tutorial);
		Assert.Equal(1, tutorial.tutolialCount);	// the prefab's one step run to its end
		Assert.False(TutorialController.isTutorial);	// the steps done, the tutorial ends
		Assert.False(tutorial);
	}
}
