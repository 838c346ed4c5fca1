/*
 * The start: does the engine's part for the scripts in src/. Builds the game's one scene in code,
 * wired as the scripts' fields and lookups expect, then runs frames on commands read from standard
 * input, one a line: wait S, key NAME, click playBtn|okInfoBeta|exit 0|exit 1, screen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Each key is both the button's argument in a click command and the name Build gives the
	/// button's object. Each maps to the call that button makes on menuManager. A click needs that
	/// object to be active in the hierarchy, so okInfoBeta and the exit pair can be clicked only
	/// while their panels are shown.
	/// </summary>
	static readonly Dictionary<string, Action<menuManager>> buttons = new Dictionary<string, Action<menuManager>>
	{
		["playBtn"] = m => m.playBtn(),
		["okInfoBeta"] = m => m.okInfoBeta(),
		["exit 0"] = m => m.exitButtonsConfirmation(0),
		["exit 1"] = m => m.exitButtonsConfirmation(1),
	};

	public static void Main()
	{
		// Load builds the scene and runs its first frame. The loop then ends at the end of input,
		// or once Application.Quit sets Engine.quit.
		Engine.Load(Build);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Command(string line)
	{
		// The line splits into at most two parts, so "click exit 0" keeps "exit 0" whole as its
		// argument. A blank line gives no words and is skipped without a reply.
		string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string argument = words.Length > 1 ? words[1].Trim() : "";
		// The invariant culture makes "0.5" parse the same under any locale. "wait 0.5" runs
		// Math.Round(30) = 30 frames. A bad number, an unknown key name or a button not on screen
		// falls through to the "?" reply.
		if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
			Engine.Run(seconds);
		else if (words[0] == "key" && Enum.TryParse(argument, out KeyCode key))
			Engine.Press(key);
		else if (words[0] == "click" && buttons.ContainsKey(argument) && Engine.objects.Any(o => o.name == argument && o.activeInHierarchy))
			Click(argument);
		else if (words[0] == "screen")
			Show();
		else
			Console.WriteLine("? " + line + " (no such command, key or button on screen)");
	}

	static void Click(string button)
	{
		try
		{
			// menuManager is found on the first active object that has one. An exception from its
			// handler, including a null one when none is active, is printed to standard error and
			// the input loop goes on.
			buttons[button](UnityEngine.Object.FindObjectOfType<menuManager>());
		}
		catch (Exception e)
		{
			Engine.Error(e);
		}
	}

	// What a player would see now.
	static void Show()
	{
		// Engine.time is the frame count over 60. After Load's first frame and "wait 1" it is
		// 61/60 and prints "1.02".
		Console.WriteLine("--- screen at " + Engine.time.ToString("0.00") + " s");
		// Only root objects start the walk. The children of each are printed in the order they
		// were parented, each level indented two more spaces.
		foreach (GameObject root in Engine.objects.Where(o => o.transform.parent == null))
			Show(root.transform, "");
		// The labels are those that the last frame's OnGUI drew, since each frame clears and
		// refills the list.
		foreach (string label in GUI.labels)
			Console.WriteLine("label " + label);
	}

	static void Show(Transform t, string indent)
	{
		// Stopping at an inactive object hides its whole subtree, so everything printed is active
		// in the hierarchy.
		if (!t.gameObject.activeSelf)
			return;
		string line = indent + t.gameObject.name;
		// Default values are left out, so a fresh object prints only its name. The angle is read
		// back in 0..360, so a rotation of -90 prints 270.
		if (t.position.x != 0 || t.position.y != 0)
			line += $" position=({t.position.x:0.00}, {t.position.y:0.00})";
		if (t.localScale.x != 1)
			line += $" scale={t.localScale.x:0.000}";
		if (t.eulerAngles.z != 0)
			line += $" angle={t.eulerAngles.z:0}";
		// Each component adds its part in the order it was added. An Animation shows only once
		// something has played, and unlisted components add nothing.
		foreach (Component c in t.gameObject.GetComponents<Component>())
			line += c switch
			{
				Text x => " \"" + x.text + "\"",
				Image x => $" fill={x.fillAmount:0.00} colour={Show(x.color)}",
				SpriteRenderer x => " colour=" + Show(x.color),
				AudioSource x => $" sound(pitch {x.pitch:0.00}, volume {x.volume:0.00}{(x.mute ? ", muted" : "")}{(x.isPlaying ? ", played" : "")})",
				Camera x => $" size={x.orthographicSize:0.00} background={Show(x.backgroundColor)}",
				Animation x when x.lastPlayed != null => " animation=" + x.lastPlayed,
				_ => "",
			};
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), indent + "  ");
	}

	/// <summary>
	/// Each channel prints to two decimals, so flashInBg shows as (1.00, 1.00, 1.00, 0.60).
	/// </summary>
	static string Show(Color c) => $"({c.r:0.00}, {c.g:0.00}, {c.b:0.00}, {c.a:0.00})";

	// The game's one scene, as its inspector wiring implies.
	public static void Build()
	{
		// Engine clears every object before each load and reload and calls this again, so
		// everything here is made fresh each time. sceneManager and menuManager share one object,
		// so FindObjectOfType<menuManager> finds it while that object is active.
		GameObject manager = new GameObject("gameManager");
		sceneManager scene = manager.AddComponent<sceneManager>();
		menuManager menu = manager.AddComponent<menuManager>();
		scene.colores = new[] { new Color(0.94f, 0.33f, 0.31f), new Color(0.98f, 0.75f, 0.18f), new Color(0.3f, 0.69f, 0.31f), new Color(0.13f, 0.59f, 0.95f), new Color(0.61f, 0.15f, 0.69f) };
		scene.flashInBg = new Color(1, 1, 1, 0.6f);

		GameObject sound = new GameObject("soundManager");
		soundManager sounds = sound.AddComponent<soundManager>();
		sounds.tapSound = Child(sound, "tapSound").AddComponent<AudioSource>();
		sounds.levelUp = Child(sound, "levelUp").AddComponent<AudioSource>();
		GameObject rhythm = Child(sound, "sonidoRitmoProgreso");
		sounds.sonidoRitmoProgreso = rhythm.AddComponent<AudioSource>();
		rhythm.AddComponent<beatDetect>().gameManager = manager;
		rhythm.AddComponent<beatDetector2>().gameManager = manager;
		sounds.redoble = Child(sound, "redoble").AddComponent<AudioSource>();

		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<mainCamera>().coloresFondo = new[] { new Color(0.1f, 0.1f, 0.18f), new Color(0.16f, 0.1f, 0.2f), new Color(0.08f, 0.18f, 0.2f), new Color(0.2f, 0.12f, 0.1f), new Color(0.1f, 0.2f, 0.12f), new Color(0.18f, 0.18f, 0.18f) };

		GameObject background = new GameObject("background");
		// The line renderer is given its 20 points here, before linesBg first runs. Scripts only
		// wake on the next frame.
		background.AddComponent<LineRenderer>().positionCount = 20;
		background.AddComponent<linesBg>();
		background.AddComponent<rotate>();
		background.AddComponent<FPSDisplay>();

		// A root with an Animation, so scripts can play clips on it and Show prints the last one.
		GameObject inGame = Child(null, "inGameCanvas", true);
		scene.inGameCanvas = menu.inGameParentCanvas = inGame;
		scene.progressBar = Child(inGame, "progressBar");
		// The bar starts empty, and the flash image is transparent until a flash changes its
		// colour.
		scene.progressBar.AddComponent<Image>().fillAmount = 0;
		scene.actualLevelText = Label(inGame, "actualLevelText");
		scene.nextLevelText = Label(inGame, "nextLevelText");
		scene.flashBgObject = Child(inGame, "flashBg");
		scene.flashBgObject.AddComponent<Image>().color = new Color(0, 0, 0, 0);
		GameObject strip = Child(inGame, "LevelCountcontainer", true);
		LevelCountcontainer count = strip.AddComponent<LevelCountcontainer>();
		GameObject cells = Child(strip, "levels");
		// Each cell gets a "Text" label and a "backgroundCp" child, found by name under the cell.
		count.cell1 = Cell(cells, "cell1");
		count.cell2 = Cell(cells, "cell2");
		count.cell3 = Cell(cells, "cell3");
		count.cell4 = Cell(cells, "cell4");
		count.cell5 = Cell(cells, "cell5");
		count.checkpointText = Label(cells, "checkpointText");
		scene.tutorialMessages = Child(inGame, "tutorialMessages");
		// The three tutorial objects start hidden, each with an Animation to play when shown.
		for (int i = 1; i <= 3; i++)
			Child(scene.tutorialMessages, "tutorial" + i, true).SetActive(false);

		menu.mainMenuPatentCanvas = Child(null, "mainMenuCanvas", true);
		// The button objects are empty. Only their names and activity matter, and Command checks
		// both.
		Child(menu.mainMenuPatentCanvas, "playBtn");
		menu.levelCheckpoint = Child(menu.mainMenuPatentCanvas, "levelCheckpoint");
		Label(menu.levelCheckpoint, "Text");
		menu.betaInfoMessages = Child(menu.mainMenuPatentCanvas, "betaInfoMessages");
		Child(menu.betaInfoMessages, "okInfoBeta");
		// The info panel starts hidden, so okInfoBeta cannot be clicked until something shows it.
		menu.betaInfoMessages.SetActive(false);
		menu.deadStatistics = Child(menu.mainMenuPatentCanvas, "deadStatistics");
		setStatistics statistics = menu.deadStatistics.AddComponent<setStatistics>();
		statistics.topText = Label(menu.deadStatistics, "topText");
		statistics.tiempoEnJuegoTxt = Label(menu.deadStatistics, "tiempoEnJuegoTxt");
		statistics.fallidosTxt = Label(menu.deadStatistics, "fallidosTxt");
		statistics.aprovadosTxt = Label(menu.deadStatistics, "aprovadosTxt");
		statistics.perfectsTxt = Label(menu.deadStatistics, "perfectsTxt");
		statistics.pxObtenidaTxt = Label(menu.deadStatistics, "pxObtenidaTxt");
		statistics.circulosSpaTxt = Label(menu.deadStatistics, "circulosSpaTxt");
		statistics.cuadradosSpaTxt = Label(menu.deadStatistics, "cuadradosSpaTxt");
		statistics.linesSpaTxt = Label(menu.deadStatistics, "linesSpaTxt");
		statistics.triangulosSpaTxt = Label(menu.deadStatistics, "triangulosSpaTxt");

		menu.confirmacionSalirCanvas = Child(null, "confirmacionSalirCanvas", true);
		Child(menu.confirmacionSalirCanvas, "exit 0");
		Child(menu.confirmacionSalirCanvas, "exit 1");
		// The exit confirmation starts hidden along with its two buttons.
		menu.confirmacionSalirCanvas.SetActive(false);

		// There are 40 circles, 40 squares, 80 triangles and 20 lines. Only the line pool uses the
		// linesEntidad tag.
		scene.parentPoolingCircles = Pool("circles", 40, "entidad");
		scene.parentPoolingSquares = Pool("squares", 40, "entidad");
		scene.parentPoolingTriangles = Pool("triangles", 80, "entidad");
		scene.parentPoolingLines = Pool("lines", 20, "linesEntidad");
	}

	static GameObject Child(GameObject parent, string name, bool animated = false)
	{
		GameObject child = new GameObject(name);
		// A null parent makes a root. animated adds an Animation.
		child.transform.parent = parent?.transform;
		if (animated)
			child.AddComponent<Animation>();
		return child;
	}

	static GameObject Label(GameObject parent, string name)
	{
		GameObject label = Child(parent, name);
		label.AddComponent<Text>();
		return label;
	}

	static GameObject Cell(GameObject parent, string name)
	{
		GameObject cell = Child(parent, name);
		Label(cell, "Text");
		Child(cell, "backgroundCp");
		return cell;
	}

	// Pooled shapes, inactive until the game takes them.
	static GameObject Pool(string name, int size, string tag)
	{
		// Every shape in a pool gets the same hit and miss colours.
		Color hit = new Color(0.2f, 0.9f, 0.3f), miss = new Color(0.35f, 0.35f, 0.35f);
		GameObject pool = new GameObject(name);
		for (int i = 0; i < size; i++)
		{
			GameObject shape = Child(pool, name + i);
			shape.tag = tag;
			// Shapes start inactive. The engine skips inactive objects, so a shape's scripts get
			// their first Awake and Start only on the frame after the game activates it.
			shape.SetActive(false);
			shape.AddComponent<SpriteRenderer>();
			// Lines get a linesEntidad and no AudioSource.
			if (tag == "linesEntidad")
			{
				linesEntidad line = shape.AddComponent<linesEntidad>();
				line.colorAproved = hit;
				line.colorDestructed = miss;
				continue;
			}
			shape.AddComponent<AudioSource>();
			entidad e = shape.AddComponent<entidad>();
			e.colorAproved = hit;
			e.colorDestructed = miss;
			// Squares and triangles also get a Square. For example, Pool("triangles", 80,
			// "entidad") makes triangles0 to triangles79, each with SpriteRenderer, AudioSource,
			// entidad and Square.
			if (name != "circles")
				shape.AddComponent<Square>();
		}
		return pool;
	}
}
