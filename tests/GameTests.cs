/*
 * Tests that drive the game with the example's command strings and check the scene: where a game
 * starts from the saved prefs, which pool each level draws its pairs from, how pairs move, sound
 * and are judged when tapped, the HUD, level-ups with their checkpoint, and game over. Some tests
 * write PlayerPrefs and then call Start, so the game reads those values when it begins. Others
 * build one still pair by hand at level 2, so the gap between its two shapes is known exactly.
 * Fill is checked as progress over 100, so 38 reads as 0.38.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class GameTests : Run
{
	/// <summary>
	/// Case one has no games played and no checkpoint, so it starts at level 1 with the bar at 0.8
	/// and shows the tutorial. Case two has three games played, so the tutorial stays hidden. Case
	/// three has checkpoint 5, so it starts at level 5 at 0.38. The checkpoint key is written only
	/// when it is above 0, so the first two cases rely on the game's default for a missing key.
	/// </summary>
	[Theory]
	[InlineData(0, 0, "1", 0.8f, true)]
	[InlineData(3, 0, "1", 0.8f, false)]
	[InlineData(0, 5, "5", 0.38f, false)]
	public void Play_StartsAtTheSavedCheckpoint_TutorialOnlyOnTheFirstGamesAtLevel1(int played, int checkpoint, string level, float fill, bool tutorial)
	{
		PlayerPrefs.SetInt("partidasJugadas", played);
		if (checkpoint > 0)
			PlayerPrefs.SetInt("checkpoint Level", checkpoint);
		Start();
		Do("click playBtn", "wait 3");
		Assert.True(Menu.inGameParentCanvas.activeInHierarchy);
		Assert.False(Menu.mainMenuPatentCanvas.activeSelf);
		Assert.Equal(level, TextOf(Scene.actualLevelText));
		Assert.Equal(fill, Fill, 3);
		mainCamera camera = Object.FindObjectOfType<mainCamera>();
		Assert.Contains(camera.GetComponent<Camera>().backgroundColor, camera.coloresFondo);
		Do("wait 3");
		// Child 2 is tutorial3, the last of the three tutorial objects that Build makes.
		Assert.Equal(tutorial, Scene.tutorialMessages.transform.GetChild(2).gameObject.activeSelf);
	}

	/// <summary>
	/// Only the second circle of each pair is checked against the one before it, so the two must
	/// turn active one right after the other. A circle leaves shown when it goes inactive, so a
	/// reused pool object counts again. Colours stop at 40, which is 20 pairs.
	/// </summary>
	[Fact]
	public void Level1_SpawnsPairsOfCircles_EachPairOneColourUnlikeTheLast()
	{
		Transform circles = Scene.parentPoolingCircles.transform;
		HashSet<GameObject> shown = new HashSet<GameObject>();
		List<Color> colours = new List<Color>();
		GameObject previous = null;
		// At level 1 a pair's second comes before the next pair's first; games follow one another.
		Assert.True(RunUntil(() =>
		{
			if (!Scene.generar)
				Do("click playBtn");
			for (int i = 0; i < circles.childCount; i++)
			{
				GameObject circle = circles.GetChild(i).gameObject;
				if (!circle.activeSelf)
					shown.Remove(circle);
				else if (shown.Add(circle))
				{
					colours.Add(circle.GetComponent<SpriteRenderer>().color);
					if (colours.Count % 2 == 0)
						Assert.Same(circle, previous.GetComponent<entidad>().pareja);
					previous = circle;
				}
			}
			return colours.Count == 40;
		}, 200));
		// Each pair has one colour, taken from scene.colores, and that colour differs from the
		// colour of the pair just before it.
		for (int i = 0; i < 40; i += 2)
		{
			Assert.Equal(colours[i], colours[i + 1]);
			Assert.Contains(colours[i], Scene.colores);
			if (i > 0)
				Assert.NotEqual(colours[i - 2], colours[i]);
		}
		// FindObjectsOfType counts only active objects, so these checks prove that no square or
		// line was ever taken from its pool at level 1.
		Assert.Empty(Object.FindObjectsOfType<Square>());
		Assert.Empty(Object.FindObjectsOfType<linesEntidad>());
	}

	/// <summary>
	/// Level 5 draws squares, level 14 draws lines and level 15 draws triangles. The test tries up
	/// to 10 games. Each game stops at the first active shape that has a partner, or when the game
	/// ends.
	/// </summary>
	[Theory]
	[InlineData(5, "parentPoolingSquares")]
	[InlineData(14, "parentPoolingLines")]
	[InlineData(15, "parentPoolingTriangles")]
	public void EachLevelsModes_SpawnPairsFromTheirPool(int level, string pool)
	{
		PlayerPrefs.SetInt("checkpoint Level", level);
		Start();
		Transform parent = ((GameObject)typeof(sceneManager).GetField(pool).GetValue(Scene)).transform;
		GameObject first = null, second = null;
		// Another game when this one ends first.
		for (int game = 0; game < 10 && second == null; game++)
		{
			Do("click playBtn");
			RunUntil(() =>
			{
				for (int i = 0; i < parent.childCount && second == null; i++)
				{
					first = parent.GetChild(i).gameObject;
					// An inactive shape gives a null second. The partner is read from entidad or,
					// for lines, from linesEntidad.
					second = first.activeSelf ? first.GetComponent<entidad>()?.pareja ?? first.GetComponent<linesEntidad>()?.pareja : null;
				}
				return second != null || !Scene.generar;
			}, 120);
		}
		Assert.NotNull(second);
		Assert.Same(parent, second.transform.parent);
		Assert.Equal(first.GetComponent<SpriteRenderer>().color, second.GetComponent<SpriteRenderer>().color);
	}

	/// <summary>
	/// A pitch is recorded only while the sound plays and only when it differs from the last one
	/// heard. The wait also stops if the first shape leaves before three pitches are heard.
	/// </summary>
	[Fact]
	public void ClosingPair_PlaysThreeRisingClicksInThreeFrames()
	{
		Do("click playBtn");
		entidad first = null;
		Assert.True(RunUntil(() => (first = Object.FindObjectsOfType<entidad>().FirstOrDefault(e => e.pareja != null)) != null, 20));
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
	public void SquaresShrinkAndGrow_SpinWithThePartnerFollowingTheAngle_AndLeave()
	{
		PlayerPrefs.SetInt("checkpoint Level", 5);
		Start();
		Do("click playBtn");
		entidad first = null;
		Assert.True(RunUntil(() => (first = Object.FindObjectsOfType<entidad>().FirstOrDefault(e => e.pareja != null)) != null, 20));
		Transform a = first.transform, b = first.pareja.transform;
		float scaleA = a.localScale.x, scaleB = b.localScale.x, angle = a.eulerAngles.z;
		Do("wait 0.5");
		Assert.True(a.localScale.x < scaleA && b.localScale.x > scaleB);
		Assert.NotEqual(angle, a.eulerAngles.z);
		// The partner's angle should be the first shape's angle scaled by one minus their scale
		// gap. For example, at 100° with scales 0.6 and 0.8 the gap is 0.2, so the partner's angle
		// is 80°.
		float followed = a.eulerAngles.z * (1 - Mathf.Abs(a.localScale.x - b.localScale.x));
		// Adding 540, taking the remainder by 360 and subtracting 180 puts the difference in
		// -180..180. For example, 359 against 1 gives 358, then 898 % 360 = 178, then -2. So a
		// wrap at 0/360 does not count as a miss.
		Assert.InRange((b.eulerAngles.z - followed + 540) % 360 - 180, -1f, 1f);
		Assert.True(RunUntil(() => !a.gameObject.activeSelf && !b.gameObject.activeSelf, 60));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void LinesSlideAlongTheirModeAndLeaveOffScreen(int mode)
	{
		GameObject line = Scene.createLine(5, Color.white, mode);
		Vector3 start = line.transform.position;
		Do("wait 1");
		Vector3 moved = line.transform.position;
		// Mode 0 moves the line up and mode 1 moves it right, 1.5 units in one second. Mode 1
		// turns the line to 90°.
		Assert.Equal(1.5f, mode == 0 ? moved.y - start.y : moved.x - start.x, 2);
		Assert.Equal(mode * 90, line.transform.eulerAngles.z);
		Assert.True(RunUntil(() => !line.activeSelf, 20));
	}

	// Level 2 (progress 38) with no new shapes, and one still pair: the first's scale or position
	// is the second's plus gap (kind 0 circles, 1 vertical lines, 2 horizontal lines).
	static GameObject[] StillPairAtLevel2(int kind, float gap)
	{
		Do("click playBtn");
		// Setting generar to false stops new shapes. P with a 0.1 s wait (6 frames) moves from
		// level 1 to level 2.
		Scene.generar = false;
		Do("key P", "wait 0.1");
		// Kind 1 gives a line in mode 0 and kind 2 a line in mode 1. Only the first shape is given
		// a partner.
		GameObject a = kind == 0 ? Scene.createCircle(0, Color.white) : Scene.createLine(0, Color.white, kind - 1);
		GameObject b = kind == 0 ? Scene.createCircle(0, Color.white) : Scene.createLine(0, Color.white, kind - 1);
		if (kind == 0)
		{
			a.transform.localScale = new Vector3(0.5f + gap, 0.5f + gap);
			b.transform.localScale = new Vector3(0.5f, 0.5f);
			a.GetComponent<entidad>().pareja = b;
		}
		else
		{
			a.transform.position = kind == 1 ? new Vector3(0, gap) : new Vector3(gap, 0);
			b.transform.position = new Vector3(0, 0);
			a.GetComponent<linesEntidad>().pareja = b;
		}
		return new[] { a, b };
	}

	/// <summary>
	/// The gaps step from perfect through good and miss to no verdict. Circles use scale gaps
	/// 0.005, 0.03, 0.07 and 0.15. Lines use position gaps 0.05, 0.09, 0.15 and 0.3. For example, a
	/// perfect tap gives 38 + 20 = 58, so the fill is 0.58.
	/// </summary>
	[Theory]
	[InlineData(0, 0.005f, "PERFECTO!", 20)]
	[InlineData(0, 0.03f, "bien!", 10)]
	[InlineData(0, 0.07f, "Fallado", -15)]
	[InlineData(0, 0.15f, null, 0)]
	[InlineData(1, 0.05f, "PERFECTO!", 20)]
	[InlineData(1, 0.09f, "bien!", 10)]
	[InlineData(1, 0.15f, "Fallado", -15)]
	[InlineData(1, 0.3f, null, 0)]
	public void Tap_JudgesTheOpenPairByItsGap(int kind, float gap, string verdict, int points)
	{
		GameObject[] pair = StillPairAtLevel2(kind, gap);
		Color hit = kind == 0 ? pair[0].GetComponent<entidad>().colorAproved : pair[0].GetComponent<linesEntidad>().colorAproved;
		Color miss = kind == 0 ? pair[0].GetComponent<entidad>().colorDestructed : pair[0].GetComponent<linesEntidad>().colorDestructed;
		Do("key Space", "wait 0.05");
		// The background flashes only for a tap that gains points.
		Assert.Equal(points > 0, Scene.flashBgObject.GetComponent<UnityEngine.UI.Image>().color.a > 0);
		Do("wait 4");
		Assert.Equal((38 + points) / 100f, Fill, 3);
		// The log text after the first TAP must hold the expected verdict word and neither of the
		// others. A null verdict means it holds none of them.
		string tapped = log.ToString().Split("TAP")[1];
		foreach (string word in new[] { "PERFECTO!", "bien!", "Fallado" })
			Assert.Equal(word == verdict, tapped.Contains(word));
		// A gain turns both shapes to the hit colour and a loss to the miss colour. A gap too wide
		// for a verdict leaves the white they were created with.
		Color expected = points > 0 ? hit : points < 0 ? miss : Color.white;
		Assert.All(pair, shape => Assert.Equal(expected, shape.GetComponent<SpriteRenderer>().color));
	}

	/// <summary>
	/// The negative gaps mean the pair has already passed without a tap. The fill of 0.23 is 38 -
	/// 15, so the pair is charged only once.
	/// </summary>
	[Theory]
	[InlineData(0, -0.04f)]
	[InlineData(1, -0.41f)]
	[InlineData(2, -0.04f)]
	public void PairPassedUntapped_Costs15OnceAndTurnsTheMissColour(int kind, float gap)
	{
		GameObject[] pair = StillPairAtLevel2(kind, gap);
		Do("wait 4");
		Assert.Equal(0.23f, Fill, 3);
		Color miss = kind == 0 ? pair[0].GetComponent<entidad>().colorDestructed : pair[0].GetComponent<linesEntidad>().colorDestructed;
		Assert.All(pair, shape => Assert.Equal(miss, shape.GetComponent<SpriteRenderer>().color));
	}

	[Fact]
	public void Hud_FollowsTheProgressAndTheLevel()
	{
		// Half a second in, the bar is still moving. By 3.5 s it settles at 0.8.
		Do("click playBtn", "wait 0.5");
		Assert.InRange(Fill, 0.3f, 0.75f);
		Do("wait 3");
		Assert.Equal(0.8f, Fill, 3);
		Assert.Equal("1", TextOf(Scene.actualLevelText));
		Assert.Equal("2", TextOf(Scene.nextLevelText));
		Do("key P", "wait 0.1");
		Assert.Equal("3", TextOf(Scene.nextLevelText));
		Do("wait 3");
		Assert.Equal(0.38f, Fill, 3);
	}

	/// <summary>
	/// Reads the number after the first space of the fails label.
	/// </summary>
	static int Fails => int.Parse(TextOf(Menu.deadStatistics.GetComponent<setStatistics>().fallidosTxt).Split(' ')[1]);

	// Play, then P for each level up (6 frames each).
	static void PlayAndLevelUp(int levels)
	{
		Do("click playBtn");
		for (int i = 0; i < levels; i++)
			Do("key P", "wait 0.1");
	}

	[Fact]
	public void LevelUpAt100_ShowsTheStrip_SavesTheCheckpoint_AndTheNextGameStartsThere()
	{
		// Four level-ups reach level 5. Two more show the checkpoint text and save checkpoint 5.
		PlayAndLevelUp(4);
		Assert.Equal("5", TextOf(Scene.actualLevelText));
		Assert.Equal("levelUPtxt", Scene.inGameCanvas.GetComponent<Animation>().lastPlayed);
		Assert.True(Object.FindObjectOfType<soundManager>().levelUp.isPlaying);
		LevelCountcontainer strip = Object.FindObjectOfType<LevelCountcontainer>();
		GameObject[] cells = { strip.cell1, strip.cell2, strip.cell3, strip.cell4, strip.cell5 };
		Assert.Equal(new[] { "4", "5", "6", "7", "8" }, cells.Select(c => TextOf(c, "Text")));
		// The marks are those of levels 5 to 9, one to the right of the numbers.
		Assert.Equal(new[] { true, false, false, true, false }, cells.Select(c => c.transform.Find("backgroundCp").gameObject.activeSelf));
		Assert.False(strip.checkpointText.activeSelf);
		Do("key P", "wait 0.1", "key P", "wait 0.1");
		Assert.True(strip.checkpointText.activeInHierarchy);
		Assert.Equal(5, PlayerPrefs.GetInt("checkpoint Level"));

		Assert.True(RunUntil(() => !Scene.generar, 120));
		Assert.Equal("5", TextOf(Menu.levelCheckpoint, "Text"));
		Do("click playBtn", "wait 0.1");
		Assert.Equal("5", TextOf(Scene.actualLevelText));
		// Counters start again: 38 is lost in 3 fails.
		Assert.True(RunUntil(() => !Scene.generar, 120));
		// With 15 lost per fail, 3 fails (45) already use up the starting 38.
		Assert.InRange(Fails, 3, 5);
	}

	[Fact]
	public void GameOverAfterTriangles_CountsThemInTheStatistics()
	{
		PlayAndLevelUp(14);
		Assert.Equal("15", TextOf(Scene.actualLevelText));
		Assert.True(RunUntil(() => Menu.deadStatistics.activeInHierarchy, 120));
		Assert.Matches("^Triangulos: [1-9]", TextOf(Menu.deadStatistics.GetComponent<setStatistics>().triangulosSpaTxt));
		Assert.Empty(errors.ToString());
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(1, 1)]
	public void GameOverAt0_ShowsTheStatistics_CountsGamesPastLevel1(int levelUps, int gamesPlayed)
	{
		PlayAndLevelUp(levelUps);
		// Each level-up took 6 frames. The frames are then stepped one at a time until the game
		// ends, with a cap of 12000 frames (200 s).
		int frames = 6 * levelUps;
		for (; Scene.generar && frames < 12000; frames++)
			Engine.Frame();
		setStatistics statistics = Menu.deadStatistics.GetComponent<setStatistics>();
		Assert.True(Menu.deadStatistics.activeInHierarchy);
		Assert.Equal("Has llegado a la fase " + (1 + levelUps) + ". Genial!", TextOf(statistics.topText));
		string[] time = TextOf(statistics.tiempoEnJuegoTxt).Split(' ')[2].Split(':');
		// The shown time in minutes:seconds must match the frame count. For example, 1830 frames
		// is 30.5 s, which allows 29 or 30.
		Assert.InRange(int.Parse(time[0]) * 60 + int.Parse(time[1]), frames / 60 - 1, frames / 60);
		// Enough fails to lose the starting progress: 80 at level 1, or 38 after one level-up.
		Assert.True(Fails * 15 >= (levelUps == 0 ? 80 : 38));
		Assert.Equal("Aprobados: 0", TextOf(statistics.aprovadosTxt));
		Assert.Matches("^Circulos: [1-9]", TextOf(statistics.circulosSpaTxt));
		// A game counts as played only if it got past level 1.
		Assert.Equal(gamesPlayed, PlayerPrefs.GetInt("partidasJugadas"));
		Do("wait 2.1");
		Assert.False(Menu.inGameParentCanvas.activeSelf);
		Assert.All(Object.FindObjectsOfType<entidad>(), e => Assert.Equal(e.colorDestructed, e.GetComponent<SpriteRenderer>().color));
	}
}
