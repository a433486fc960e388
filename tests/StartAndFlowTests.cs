/*
 * Tests the title scene, registered as "Title" and loaded as scene 0. Its first run clears old
 * player prefs and marks the wipe as done. It shows the version on the logo, then asks for a
 * dungeon scene that is not in the build.
 */
using UnityEngine;
using Xunit;

public class StartAndFlowTests : GameTest
{
	static void RunTitle()
	{
		EngineHost.RegisterScene("Title", TitleScene.Build);
		EngineHost.LoadScene(0);
	}

	[Fact]
	public void J1_TitleWipesPrefsOnceShowsVersionAndAsksForTheDungeon()
	{
		PlayerPrefs.SetInt("OldPref", 1);
		PlayerPrefs.Save();
		RunTitle();

		TitleLogo logo = Object.FindObjectOfType<TitleLogo>();
		Assert.Equal("Version " + TitleScene.ThisVersion, logo.version.text);
		Assert.False(PlayerPrefs.HasKey("OldPref"));
		Assert.Equal(1, PlayerPrefs.GetInt("Alpha194Initialised"));

		// Runs up to 1200 frames and stops early once the title asks for a scene.
		for (int i = 0; i < 1200 && EngineHost.lastSceneNotInBuild == null; i++)
			EngineHost.Frame();
		Assert.Equal("Dungeon-Day14", EngineHost.lastSceneNotInBuild);

		Restart();
		PlayerPrefs.SetInt("OldPref", 1);
		RunTitle();
		// The marker set on the first run stops a second wipe.
		Assert.True(PlayerPrefs.HasKey("OldPref"));
	}
}
