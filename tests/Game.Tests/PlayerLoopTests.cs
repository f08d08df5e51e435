/*
 * Builds scenes through Host: RegisterScene names what each load creates, and RunFrame and Run
 * advance play by one frame or by seconds. The tests check when ChangeSceneSS switches scenes
 * during its fade, and which CloudManager copy survives.
 */
using UnityEngine;
using Xunit;

// Scene loads destroy every object of the loaded scene, so tests that make GameObjects run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerLoopTests
{
	[Fact]
	public void ChangeSceneShowsLoadingThenLoadsTheSceneAfterTheFade()
	{
		ChangeSceneSS changer = null;
		Host.RegisterScene("test_from", () => changer = new GameObject("changer").AddComponent<ChangeSceneSS>());
		Host.RegisterScene("test_to", () => new GameObject("arrived"));
		Application.LoadLevel("test_from");
		Host.RunFrame();
		// Hidden here, so the assertion after StartLoadScene shows that the call itself turns the
		// loading object on.
		changer.objLoading.SetActive(false);

		changer.StartLoadScene("test_to", true);
		Host.RunFrame();
		Assert.True(changer.objLoading.activeSelf);
		// This stops 0.1 s before fadeTime runs out, so the old scene must still be loaded; the
		// next 0.2 s passes the fade end by 0.1 s.
		Host.Run(changer.fadeTime - 0.1f);
		Assert.Equal("test_from", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("test_to", Application.loadedLevelName);
		// Unity's equality reports a destroyed object as null, so this shows the changer went with
		// its scene.
		Assert.True(changer == null);
		Assert.NotNull(GameObject.Find("arrived"));
	}

	[Fact]
	public void CloudManagerKeepsItsFirstCopyAcrossSceneLoads()
	{
		GameObject first = null, second = null;
		Host.RegisterScene("test_cloud", () => {
			first = new GameObject("cloud1");
			first.AddComponent<CloudManager>();
			second = new GameObject("cloud2");
			second.AddComponent<CloudManager>();
		});
		Host.RegisterScene("test_after_cloud", () => new GameObject("after"));
		Application.LoadLevel("test_cloud");
		// The wait ends once the second copy is destroyed while the first remains.
		BehindTheCheck.RunUntil(() => first != null && second == null);
		Assert.Same(first.GetComponent<CloudManager>(), CloudManager.Instance);
		Assert.True(second == null);
		Application.LoadLevel("test_after_cloud");
		BehindTheCheck.RunUntil(() => GameObject.Find("after") != null);
		Assert.NotNull(GameObject.Find("after"));
		// The first copy outlives loading a scene that has no CloudManager.
		Assert.True(first != null);
	}
}
