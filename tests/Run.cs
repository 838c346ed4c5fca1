using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a run of the example's scene, with its saved values in a temporary folder, its
// log lines and error lines caught.
public abstract class Run : IDisposable
{
	readonly string folder = Directory.CreateTempSubdirectory().FullName;
	readonly TextWriter stdout = Console.Out, stderr = Console.Error;
	protected readonly StringWriter log = new StringWriter(), errors = new StringWriter();

	protected Run()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
		Console.SetOut(log);
		Console.SetError(errors);
		Start();
	}

	public void Dispose()
	{
		Console.SetOut(stdout);
		Console.SetError(stderr);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		Directory.Delete(folder, true);
	}

	// A new run of the program on the same saved values.
	protected static void Start() => Engine.Load(Program.Build);

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Program.Command(command);
	}

	protected static bool RunUntil(Func<bool> done, float seconds)
	{
		for (int frame = 0; frame < seconds * 60 && !done(); frame++)
			Engine.Frame();
		return done();
	}

	protected static sceneManager Scene => Object.FindObjectOfType<sceneManager>();
	protected static menuManager Menu => Object.FindObjectOfType<menuManager>();
	protected static float Fill => Scene.progressBar.GetComponent<Image>().fillAmount;

	protected static string TextOf(GameObject o) => o.GetComponent<Text>().text;

	protected static string TextOf(GameObject o, string child) => TextOf(o.transform.Find(child).gameObject);
}
