/*
 * Drives the menu flow through the GameTest helpers: each Do command advances time or presses or
 * types into a named widget, and the assertions between steps check visible panels, the loaded
 * level, labels and saved settings. The last test rebuilds the scene to show that the player name
 * carries across a restart.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void StartUpLoadsCityStepByStepThenMainMenu()
	{
		Assert.True(Shown("panelLoading"));
		Do("wait 3.1");
		// Level 1 is already loaded after 3.1 s, but its objects only appear a second later, so
		// the city is loaded in stages.
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Shown("Cars"));
		Do("wait 1");
		Assert.True(Shown("Cars"));
		Assert.Equal("Loading : 75%", Gui.labelLoadingInitPourcent.text);
		Assert.True(Shown("panelMainMenu"));
		Assert.True(Shown("GameManager"));
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void LoadSceneLoadsSceneOne()
	{
		new GameObject("Loader").AddComponent<LoadScene>();
		Do("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Scene.Find("Decors"));
	}

	[Fact]
	public void MenusGoToSettingsCreditsBackAndQuit()
	{
		Do("wait 5", "click b_MM_Settings", "click b_SM_Credit");
		Assert.True(Shown("panelCreditMenu"));
		Do("click b_CtM_Back");
		Assert.True(Shown("panelSettingsMenu"));
		Do("click b_SM_Back", "click b_MM_Quit");
		Assert.True(Shown("panelMainMenu"));
		Assert.True(Host.quit);
	}

	[Fact]
	public void PlayerNameIsUsedSavedAndBackAtNextStart()
	{
		Connect();
		Assert.Equal("Alice", PhotonNetwork.player.name);
		// Rebuilding the scene acts as a fresh start, so the username field can only hold the name
		// if it was saved when connecting.
		Scene.Build();
		Do("wait 5");
		Assert.Equal("Alice", Gui.in_MM_Username.value);
	}
}
