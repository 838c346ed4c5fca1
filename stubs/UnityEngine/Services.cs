/*
 * Stand-in for the game engine's static services, not the engine itself: time at 60 frames a
 * second, keys, the screen, the log, PlayerPrefs kept in a file, and the application.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime => 1f / 60;
	}

	public enum KeyCode { None, Space, Escape, A, P, S }

	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		// No touch screen here.
		public static int touchCount => 0;

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		internal static void Press(KeyCode key) => pressed.Add(key);

		internal static void NextFrame()
		{
			down = pressed;
			pressed = new HashSet<KeyCode>();
		}
	}

	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		public static void LogWarning(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel => 0;

		// GAME_DATA_PATH points it elsewhere.
		public static string persistentDataPath => Environment.GetEnvironmentVariable("GAME_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "tap-in-time");

		// The scene is built again after the frame.
		public static void LoadLevel(int index) => Engine.LoadLevel();

		public static void Quit() => Engine.quit = true;
	}

	// Kept in one file in persistentDataPath, a key and its value on each line.
	public static class PlayerPrefs
	{
		static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, string> Read()
		{
			return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		static void Save(Dictionary<string, string> prefs)
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		static void Set(string key, string value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			Save(prefs);
		}

		public static bool HasKey(string key) => Read().ContainsKey(key);

		public static int GetInt(string key) => Read().TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;

		public static float GetFloat(string key) => Read().TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;

		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

		// "R" keeps the float exactly.
		public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));

		public static void DeleteAll() => Save(new Dictionary<string, string>());
	}
}
