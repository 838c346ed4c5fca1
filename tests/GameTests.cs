using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Run
{
	[Fact]
	public void Job05_ClosingPair_PlaysThreeRisingClicksInThreeFrames()
	{
		Do("click playBtn");
		entidad first = null;
		Assert.True(RunUntil(() => (first = UnityEngine.Object.FindObjectsOfType<entidad>().FirstOrDefault(e => e.pareja != null)) != null, 20));
		AudioSource click = first.GetComponent<AudioSource>();
		List<float> heard = new List<float>();
		RunUntil(() =>
		{
			if (click.isPlaying && (heard.Count == 0 || heard[^1] != click.pitch))
				heard.Add(click.pitch);
			return heard.Count == 3 || !first.gameObject.activeSelf;
		}, 30);
		Assert.Equal(new[] { 1f, 1.07f, 1.15f }, heard);
	}

	[Fact]
	public void Job10_GameOverAfterTriangles_CountsThemInTheStatistics()
	{
		Do("click playBtn");
		for (int i = 0; i < 14; i++)
			Do("key P", "wait 0.1");
		Assert.Equal("15", TextOf(Scene.actualLevelText));
		Assert.True(RunUntil(() => Menu.deadStatistics.activeInHierarchy, 120));
		Assert.Matches("^Triangulos: [1-9]", TextOf(Menu.deadStatistics.GetComponent<setStatistics>().triangulosSpaTxt));
		Assert.Empty(errors.ToString());
	}
}
