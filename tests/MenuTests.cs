/*
 * Drives the menu through Run's text commands (waits, clicks, key presses) and checks which
 * canvases show, the checkpoint label, the quit flag and the values kept in PlayerPrefs. Start()
 * reruns the program on the same saved values, so a test can change PlayerPrefs first and then
 * restart to see how the menu reacts to them.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Run
{
	[Fact]
	public void MenuAtStart_ShowsSavedCheckpointAndBetaInfo_HidesTheGameAfter2s()
	{
		Do("wait 2.1");
		Assert.True(Menu.mainMenuPatentCanvas.activeInHierarchy);
		Assert.False(Menu.inGameParentCanvas.activeSelf);
		Assert.False(Menu.deadStatistics.activeSelf);
		Assert.True(Menu.betaInfoMessages.activeInHierarchy);
		Assert.Equal("1", TextOf(Menu.levelCheckpoint, "Text"));
		Assert.Equal(1.11f, PlayerPrefs.GetFloat("gameSavesVersion"));

		// With one game counted and checkpoint 5 saved, the restart should hide the beta info and
		// show 5.
		PlayerPrefs.SetInt("partidasJugadas", 1);
		PlayerPrefs.SetInt("checkpoint Level", 5);
		Start();
		Assert.False(Menu.betaInfoMessages.activeSelf);
		Assert.Equal("5", TextOf(Menu.levelCheckpoint, "Text"));
	}

	[Fact]
	public void BetaInfoOk_HidesIt()
	{
		Do("click okInfoBeta");
		Assert.False(Menu.betaInfoMessages.activeSelf);
	}

	[Fact]
	public void Escape_AsksToLeave_0HidesTheQuestion_1Quits()
	{
		Do("key Escape", "wait 0.1");
		// activeInHierarchy on the child "exit 1" is true only if the confirmation canvas is
		// active too.
		Assert.True(Menu.confirmacionSalirCanvas.transform.Find("exit 1").gameObject.activeInHierarchy);
		Do("click exit 0");
		Assert.False(Menu.confirmacionSalirCanvas.activeSelf);
		Assert.False(Engine.quit);
		Do("key Escape", "wait 0.1", "click exit 1");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void DifferentSaveVersion_WipesEverySavedValueAndReloadsTheScene()
	{
		// Version 1.1 differs from the 1.11 stored by a normal start, so the restart should wipe
		// the saved values.
		PlayerPrefs.SetFloat("gameSavesVersion", 1.1f);
		PlayerPrefs.SetInt("partidasJugadas", 3);
		PlayerPrefs.SetInt("checkpoint Level", 8);
		Start();
		Assert.Contains("Borrado datos.", log.ToString());
		Do("wait 0.1");
		// Only the reloaded scene's start stores the version again and finds no game counted.
		Assert.Equal(1.11f, PlayerPrefs.GetFloat("gameSavesVersion"));
		Assert.False(PlayerPrefs.HasKey("partidasJugadas"));
		Assert.True(Menu.betaInfoMessages.activeInHierarchy);
		Assert.Equal("1", TextOf(Menu.levelCheckpoint, "Text"));
	}
}
