// Stand-in for the Unity engine's static services: the host sets the time, keys and screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class GUI {
		public static Matrix4x4 matrix;
		// Not Unity's: what OnGUI drew this frame, labels as their text and textures as themselves.
		public static readonly List<object> drawn = new List<object>();

		public static void Label(Rect position, string text, GUIStyle style) => drawn.Add(text);
		public static void DrawTexture(Rect position, Texture2D image) => drawn.Add(image);
	}

	public static class Screen {
		public static int width = 640, height = 480;
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Input {
		internal static HashSet<string> buttonsDown = new HashSet<string>();
		public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
	}

	public static class PlayerPrefs {
		// Not Unity's: the text file that keeps the prefs between runs, a "key<tab>value" line each.
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityEngine-stand-in-prefs.txt");

		public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out var value) ? value : defaultValue;

		public static void SetInt(string key, int value) {
			var prefs = Read();
			prefs[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllLines(path, prefs.Select(pair => pair.Key + "\t" + pair.Value));
		}

		private static Dictionary<string, int> Read() {
			var prefs = new Dictionary<string, int>();
			if (File.Exists(path)) {
				foreach (var line in File.ReadAllLines(path)) {
					var parts = line.Split('\t');
					prefs[parts[0]] = int.Parse(parts[1]);
				}
			}
			return prefs;
		}
	}

	public static class Application {
		public static bool isEditor, isWebPlayer;
		// Not Unity's: set by Quit, so that the host stops the player.
		public static bool quitRequested;
		public static void Quit() => quitRequested = true;
	}
}
