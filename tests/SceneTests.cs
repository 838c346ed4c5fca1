using System.Reflection;
using UnityEngine;
using Xunit;

public class SceneTests : Run
{
	[Fact]
	public void Job15_FpsLabel_ShowsTheFrameTimeInMsAndTheFramesASecond()
	{
		Do("wait 3", "screen");
		Assert.Contains("label 16.7 (60 fps)", log.ToString());
	}

	[Fact]
	public void Job15_Background_ReshufflesWithinItsRangesAndSpins()
	{
		linesBg background = UnityEngine.Object.FindObjectOfType<linesBg>();
		FieldInfo targets = typeof(linesBg).GetField("pointsToSet", BindingFlags.Instance | BindingFlags.NonPublic);
		float lastX = 0, angle = background.transform.eulerAngles.z;
		int reshuffles = 0;
		Assert.True(RunUntil(() =>
		{
			Vector3[] points = (Vector3[])targets.GetValue(background);
			if (points[19].x != lastX)
			{
				lastX = points[19].x;
				reshuffles++;
				Assert.All(points, p => Assert.InRange(p.y, -6f, 6f));
				Assert.All(points, p => Assert.InRange(p.x, -7f, 7f));
			}
			return reshuffles == 3;
		}, 25));
		Assert.Equal((angle + 10 * 21) % 360, background.transform.eulerAngles.z, 0);
	}
}
