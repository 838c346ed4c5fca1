/*
 * Stand-in for the game engine's built-in components and GUI, not the engine itself: they keep
 * the values the scripts set, so that the example can show them. There is no sound device, no
 * renderer and no animator: sound is silence, and an Animation remembers the clip it was told to play.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	public enum FFTWindow { Hamming }

	public class AudioSource : Component
	{
		public float pitch = 1;
		public float volume = 1;
		public bool mute;

		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;

		public void GetOutputData(float[] samples, int channel) => Array.Clear(samples, 0, samples.Length);

		public float[] GetSpectrumData(int numSamples, int channel, FFTWindow window) => new float[numSamples];
	}

	public class Animation : Component
	{
		public string lastPlayed { get; private set; }

		public void Play() => lastPlayed = "default";

		public void Play(string animation) => lastPlayed = animation;
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;
		public Color backgroundColor;
	}

	public class LineRenderer : Component
	{
		Vector3[] positions = new Vector3[0];

		public int positionCount
		{
			get { return positions.Length; }
			set { Array.Resize(ref positions, value); }
		}

		public void SetPosition(int index, Vector3 position) => positions[index] = position;

		public Vector3 GetPosition(int index) => positions[index];
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		// The labels drawn in this frame's OnGUI.
		public static readonly List<string> labels = new List<string>();

		public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public float fillAmount = 1;
		public Color color = Color.white;
	}
}
