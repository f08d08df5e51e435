using UnityEngine;
using Xunit;

// 01_Title behind the piracy check: the test loads the title itself once the boot has logged in and downloaded.
public class TitleTests : System.IDisposable
{
	public void Dispose() { BehindTheCheck.End(); }

	[Fact]
	public void ANewUserAcceptsTheTermsAndGoesHomeRegisteredToTheTutorial()
	{
		BehindTheCheck.Boot();
		string device = WebApiManager.DeviceId;
		Assert.NotEqual("", device);	// the server made a user for this device

		var title = BehindTheCheck.Title();
		Assert.False(title.dialogKiyaku.activeSelf);
		BehindTheCheck.Tap("_TitleManager/Button(Start)");
		Assert.True(title.dialogKiyaku.activeSelf);	// a first start asks for the terms
		BehindTheCheck.Tap("_TitleManager/dialogKiyaku/Button(Agree)");
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "02_Home");

		Assert.Equal("02_Home", Application.loadedLevelName);
		Assert.True(UserData.Instance.IsReady);
		Assert.True(PellevoLib.CS.PlayerPrefs.GetBool("first_boot"));
		Assert.True(PellevoLib.CS.PlayerPrefs.GetBool("is_tutorial"));
	}

	[Fact]
	public void AKnownUserStartedAgainLogsInAsTheSameUserAndGoesStraightHome()
	{
		BehindTheCheck.Boot();
		BehindTheCheck.Home(newUser: true);
		int code = UserData.Instance.UserCode;
		string device = WebApiManager.DeviceId;

		BehindTheCheck.Boot(newInstall: false);
		Assert.Equal(device, WebApiManager.DeviceId);
		var title = BehindTheCheck.Title();
		BehindTheCheck.Tap("_TitleManager/Button(Start)");
		Assert.False(title.dialogKiyaku.activeSelf);
		BehindTheCheck.RunUntil(() => Application.loadedLevelName == "02_Home");

		Assert.Equal("02_Home", Application.loadedLevelName);
		Assert.Equal(code, UserData.Instance.UserCode);
	}

	[Fact]
	public void TheTitleMenusLanguageChoiceBecomesTheLanguageInUse()
	{
		BehindTheCheck.Boot();
		var title = BehindTheCheck.Title();
		BehindTheCheck.Tap("_TitleManager/optionButton");
		Assert.True(title.windowRoot.activeSelf);
		BehindTheCheck.RunUntil(() => Object.FindObjectOfType<LanguageSelection>() != null);
		var popup = Object.FindObjectOfType<LanguageSelection>().GetComponent<UIPopupList>();
		BehindTheCheck.RunUntil(() => popup.onChange.Count > 0);	// its Start has hooked the choice

		popup.value = "Japanese";	// the item touched in the opened list
		BehindTheCheck.Tap("_TitleManager/windowRoot/backButton");

		Assert.False(title.windowRoot.activeSelf);	// the menu closed
		Assert.Equal("Japanese", Localization.language);	// what the choice changes: no screen text here follows it
	}
}
