// Stand-in of the Unity engine (not the engine itself): sound, animation, rendering and camera
// components. None animates or draws; each keeps the state the scripts set, and a sound played prints
// a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public bool mute, loop, isPlaying;
		public float pitch = 1f, volume = 1f;
		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("Sound: " + name);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float>();
		public void SetFloat(string name, float value) => values[name] = value;
	}

	public class Animation : Behaviour
	{
		string playing;
		public void Play(string name) => playing = name;
		public bool IsPlaying(string name) => playing == name;
	}

	public class Material
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetColor(string name, Color color) => colors[name] = color;
		public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
		public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
		public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : default;
	}

	public class Renderer : Component
	{
		public Material[] materials = { new Material() };
		public Material material => materials[0];
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float nearClipPlane = 0.3f;
	}
}
