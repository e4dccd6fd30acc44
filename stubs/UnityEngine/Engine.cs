// Stand-in for the rest of the Unity engine that the game calls: textures, audio (no device: state only),
// resources, prefs, input, app services and attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class SerializeField : Attribute { }

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	// No browser and no scenes here: the last URL and level are kept.
	public static class Application
	{
		public static string lastOpenedURL;
		public static string loadedLevelName;

		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
			Debug.Log("open " + url);
		}

		public static void LoadLevel(string name) => loadedLevelName = name;
	}

	public enum TextureFormat { ARGB32 }

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			return block;
		}

		public void SetPixels(Color[] colors) => SetPixels(0, 0, width, height, colors);

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				Array.Copy(colors, j * blockWidth, pixels, (y + j) * width + x, blockWidth);
		}

		public void Apply() { }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always gives a new shader with the asked name. Unity returns null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Texture mainTexture;

		public Material(Shader shader) { name = shader.name; }
	}

	public class BoxCollider : Behaviour { }

	public class Light : Behaviour { }

	public static class Gizmos
	{
		public static Matrix4x4 matrix;
		public static Color color;

		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>
		/// Reads a file from a Resources folder beside the program and only ever builds TextAssets.
		/// Unity loads any asset type from the build.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
			return files.Length == 0 ? null : new TextAsset { name = path, text = File.ReadAllText(files[0]) } as T;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// This stub keeps prefs in memory only. Unity saves them between runs.
		/// </summary>
		internal static Dictionary<string, int> prefs = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out int v) ? v : defaultValue;

		public static void SetInt(string key, int value) => prefs[key] = value;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		// Stand-in only: the host presses a key for the next frame.
		public static void PressKey(KeyCode key) => keys.Add(key);

		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;
	}
}
