/*
 * Checks the game scene's parts (fps label, background, sounds, camera, beat detectors, ads) by
 * stepping frames through Run's commands and RunUntil, then reading component fields directly, or
 * a private one by reflection. Run collects error output, so tests that need a clean run end by
 * asserting it is empty.
 */
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class SceneTests : Run
{
	[Fact]
	public void FpsLabel_ShowsTheFrameTimeInMsAndTheFramesASecond()
	{
		Do("wait 3", "screen");
		// At 60 frames a second each frame takes 1000 / 60 ≈ 16.7 ms.
		Assert.Contains("label 16.7 (60 fps)", log.ToString());
	}

	[Fact]
	public void Background_ReshufflesWithinItsRangesAndSpins()
	{
		linesBg background = Object.FindObjectOfType<linesBg>();
		// pointsToSet is private, so it is read by reflection on each frame.
		FieldInfo targets = typeof(linesBg).GetField("pointsToSet", BindingFlags.Instance | BindingFlags.NonPublic);
		float lastX = 0, angle = background.transform.eulerAngles.z;
		int reshuffles = 0;
		Assert.True(RunUntil(() =>
		{
			Vector3[] points = (Vector3[])targets.GetValue(background);
			// A change in point 19's x counts as a reshuffle; three must occur within 25 seconds,
			// which RunUntil turns into 1500 frames.
			if (points[19].x != lastX)
			{
				lastX = points[19].x;
				reshuffles++;
				Assert.All(points, p => Assert.InRange(p.y, -6f, 6f));
				Assert.All(points, p => Assert.InRange(p.x, -7f, 7f));
			}
			return reshuffles == 3;
		}, 25));
		// Expected angle is the start plus 210 degrees, wrapped at 360 and rounded to whole
		// degrees: a start of 200 gives 50.
		Assert.Equal((angle + 10 * 21) % 360, background.transform.eulerAngles.z, 0);
	}

	[Fact]
	public void Sound_RhythmAndDrumRollFollowTheProgress_ClipsPlayByName()
	{
		soundManager sounds = Object.FindObjectOfType<soundManager>();
		Do("click playBtn", "wait 0.2");
		Assert.True(sounds.redoble.mute);
		Do("wait 3");
		Assert.False(sounds.redoble.mute);
		// Fill 0.8 would give a drum-roll volume of 0.1 and a rhythm pitch of 1.12.
		Assert.Equal(Fill - 0.7f, sounds.redoble.volume, 4);
		Assert.Equal(Fill * 1.4f, sounds.sonidoRitmoProgreso.pitch, 4);
		Assert.False(sounds.tapSound.isPlaying);
		Do("key Space", "wait 0.1");
		Assert.True(sounds.tapSound.isPlaying);
	}

	[Fact]
	public void Camera_FirstColourOnTheFirstGame_DepthEffectEasesTheSize_OffRestoresIt()
	{
		mainCamera camera = Object.FindObjectOfType<mainCamera>();
		Camera view = camera.GetComponent<Camera>();
		float sizeAtStart = view.orthographicSize;
		Assert.Equal(camera.coloresFondo[0], view.backgroundColor);
		for (int frame = 0; frame < 240; frame++)
		{
			camera.deepFieldEffect(2);
			Engine.Frame();
		}
		Assert.InRange(view.orthographicSize, 6.9f, 7f);
		// Switching the effect off restores the size at once, without another frame.
		camera.deepFieldEffect(0);
		Assert.Equal(sizeAtStart, view.orthographicSize);
	}

	[Fact]
	public void BeatDetectors_RunEveryFrameOfTheWholeScene_WithoutErrors()
	{
		// Their result is a local that nothing reads: running the scene's frames with them is the test.
		Assert.NotNull(Object.FindObjectOfType<beatDetect>());
		Assert.NotNull(Object.FindObjectOfType<beatDetector2>());
		Do("click playBtn", "wait 10");
		Assert.Empty(errors.ToString());
	}

	[Fact]
	public void Ads_InterstitialShownAtSomeGameOvers_RequestedAgainAfterShowing()
	{
		PlayerPrefs.SetInt("checkpoint Level", 15);
		Start();
		int shown = 0;
		for (int game = 0; game < 40 && shown < 2; game++)
		{
			Do("click playBtn");
			// Each game may take up to 120 seconds until generar turns false.
			Assert.True(RunUntil(() => !Scene.generar, 120));
			// Splitting on the phrase gives one more piece than there are matches.
			shown = log.ToString().Split("Interstitial ad shown").Length - 1;
		}
		Assert.Equal(2, shown);
		Assert.Empty(errors.ToString());
	}
}
