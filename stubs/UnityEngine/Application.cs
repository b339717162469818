// Stand-in for Unity's engine (UnityEngine): time, screen, application, saved settings and the log.
// Plain code, not Unity's.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android }

	public static class Time
	{
		static double now;
		/// <summary>The fixed step (1/60 s) times timeScale.</summary>
		public static float deltaTime { get; private set; }
		public static float timeScale = 1;
		internal static double exactTime { get { return now; } }
		/// <summary>Unscaled: it runs on while timeScale is 0.</summary>
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void NextFrame()
		{
			frameCount++;
			deltaTime = Scene.FixedStep * timeScale;
			now += deltaTime;
			realtimeSinceStartup += Scene.FixedStep;
		}
		internal static void Reset()
		{
			now = 0;
			deltaTime = 0;
			timeScale = 1;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		static Screen() { SetResolution(480, 320, true); }
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	/// <summary>Always done: a registered scene is built at once.</summary>
	public sealed class AsyncOperation { }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static int targetFrameRate = -1;
		/// <summary>The last address OpenURL was given; nothing is opened.</summary>
		public static string openedURL;

		public static void OpenURL(string url) { openedURL = url; }

		/// <summary>Builds the scene registered in Scene.levels under that name, else nothing; always done.</summary>
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			Action build;
			if (Scene.levels.TryGetValue(levelName, out build)) Scene.Load(build);
			return new AsyncOperation();
		}
	}

	/// <summary>In memory, loaded from and saved to the file named by Load.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }

		public static void Load(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.LastIndexOf('=');
				if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
			}
		}
		public static void Save()
		{
			if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
		}
	}

	/// <summary>Writes to the console; errors are kept, so a test can ask for none.</summary>
	public static class Debug
	{
		public static readonly List<string> errors = new List<string>();

		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogError(object message) { errors.Add("" + message); Write("Error: ", message); }
		public static void LogError(object message, Object context) { LogError(message); }

		static void Write(string kind, object message) { Console.WriteLine(kind + message); }
	}
}
