using UnityEngine;
using Xunit;

public class MenuTests : Run
{
	[Fact]
	public void Job01_MenuAtStart_ShowsSavedCheckpointAndBetaInfo_HidesTheGameAfter2s()
	{
		Do("wait 2.1");
		Assert.True(Menu.mainMenuPatentCanvas.activeInHierarchy);
		Assert.False(Menu.inGameParentCanvas.activeSelf);
		Assert.False(Menu.deadStatistics.activeSelf);
		Assert.True(Menu.betaInfoMessages.activeInHierarchy);
		Assert.Equal("1", TextOf(Menu.levelCheckpoint, "Text"));
		Assert.Equal(1.11f, PlayerPrefs.GetFloat("gameSavesVersion"));

		PlayerPrefs.SetInt("partidasJugadas", 1);
		PlayerPrefs.SetInt("checkpoint Level", 5);
		Start();
		Assert.False(Menu.betaInfoMessages.activeSelf);
		Assert.Equal("5", TextOf(Menu.levelCheckpoint, "Text"));
	}
}
