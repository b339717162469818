// Plays a scene of the example as a player would: frames, clicks on what the GUI drew, keys and touches.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	static readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	/// <summary>The knight runner's scene, once its audio has loaded and the menu shows; randomness seeded.
	/// keepPrefs starts it again with the settings the last quit saved.</summary>
	public static void Knight(LEVELS level = LEVELS.TUTORIAL, objectiveEnum objective = objectiveEnum.POINTS, bool keepPrefs = false)
	{
		if (!keepPrefs) File.Delete(prefs);
		PlayerPrefs.Load(prefs);
		OpenFeint.scores.Clear();
		OpenFeint.unlocked.Clear();
		Scenes.Lc((int)level, (int)objective);
		Seconds(3.5f);
		UnityEngine.Random.seed = 7;
	}

	/// <summary>Play, then Start: the knight runs from the start; the sounds played so far are forgotten.</summary>
	public static void Run()
	{
		Click("Play");
		Click("Start");
		GameObject.Find("MainGameObj").audio.played.Clear();
	}

	public static void Seconds(float seconds) { Scene.RunSeconds(seconds); }

	/// <summary>Runs until the knight is past x.</summary>
	public static void RunTo(float x)
	{
		for (int i = 0; i < 600 && Position.x < x; i++) Scene.Run(1);
	}

	public static void Click(string text)
	{
		GUI.Drawn button = GUI.drawn.First(d => d.button && d.text == text);
		Input.Click(button.rect.x + 1, button.rect.y + 1);
		Scene.Run(2);
	}

	public static void Press(string key)
	{
		Input.Press(key);
		Scene.Run(2);
	}

	public static bool Shows(string text) { return GUI.drawn.Any(d => d.text.Contains(text)); }

	public static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
	public static PlayerScript_LC Player { get { return Get<PlayerScript_LC>("Player"); } }
	public static MainScript_LC Main { get { return Get<MainScript_LC>("MainGameObj"); } }
	public static HUDScript_LC Hud { get { return Get<HUDScript_LC>("HUD"); } }
	public static int State { get { return Main.gameState; } }
	public static Vector3 Position { get { return GameObject.Find("Player").transform.position; } }
	public static Vector3 Velocity { get { return GameObject.Find("Player").rigidbody.velocity; } }

	/// <summary>Puts a scene object at x on the starting terrain, in the knight's path.</summary>
	public static GameObject Place(string name, float x, float y = 0)
	{
		GameObject go = GameObject.Find(name);
		go.transform.position = new Vector3(x, y, 0);
		go.SendMessage("ResetObject", SendMessageOptions.DontRequireReceiver);
		return go;
	}

	/// <summary>What the scripts log while the action runs.</summary>
	public static string Log(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}
}
