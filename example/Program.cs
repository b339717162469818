// The start: runs one scene of the scripts on the engine stand-in, doing the host's part (the frames) and taking
// a player's input as typed lines. After each command it prints what the GUI drew in the last frame; the
// scripts' log lines come as they are written.
//   dotnet run --project example -- lc [LEVEL] [OBJECTIVE] | ninja | samples
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Commands are read from one typed line each; this text is printed at the start and again
	/// after every rejected command.
	/// </summary>
	const string Help = "commands: click TEXT | tap X Y | press KEY | hold KEY | release KEY | run SECONDS | where NAME"
		+ " | android EVENT [ARG] | ios EVENT [ARG] | quit";

	public static int Main(string[] args)
	{
		// With no arguments the knight runner scene is played.
		string scene = args.Length > 0 ? args[0] : "lc";
		// Prefs are loaded before any scene is built, so the scripts see the saved values from the
		// start.
		PlayerPrefs.Load("example.prefs");
		try
		{
			// Missing arguments fall back to the tutorial level and the points objective, and the
			// enums are passed on as ints.
			if (scene == "lc") Scenes.Lc((int)Arg(args, 1, LEVELS.TUTORIAL), (int)Arg(args, 2, objectiveEnum.POINTS));
			else if (scene == "ninja") Scenes.Ninja();
			else if (scene == "samples") Scenes.Samples();
			else throw new ArgumentException("no scene " + scene);
		}
		catch (ArgumentException e)
		{
			Console.Error.WriteLine(e.Message + "\nusage: dotnet run --project example -- lc [LEVEL] [OBJECTIVE] | ninja | samples");
			// Only bad arguments reach here: an unknown scene or a value that Arg rejects. The
			// exit code is 2.
			return 2;
		}
		Console.WriteLine(Help);
		// One frame is run first so that GUI.drawn holds the first screen before it is printed.
		Scene.Run(1);
		PrintScreen();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// The line splits into at most two parts, the command and everything after it, so
			// "click Level finished" keeps the space in its text. Blank lines are skipped.
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			string rest = words.Length > 1 ? words[1] : string.Empty;
			try
			{
				if (words[0] == "quit") { Scene.Quit(); return 0; }
				Do(words[0], rest);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				// Bad numbers, a missing coordinate, an unknown command or a refused store event
				// are reported and the loop goes on. Any other exception ends the program.
				Console.WriteLine("? " + e.Message + "\n" + Help);
			}
			PrintScreen();
		}
		// End of input leaves without calling Scene.Quit, unlike the quit command.
		return 0;
	}

	static T Arg<T>(string[] args, int i, T otherwise) where T : struct
	{
		T value;
		if (args.Length <= i) return otherwise;
		// Names match in any case. IsDefined rejects numbers that parse but name no member, so
		// "99" passes TryParse yet throws here unless the enum has that value.
		if (!Enum.TryParse(args[i], true, out value) || !Enum.IsDefined(typeof(T), value))
			throw new ArgumentException(args[i] + " is not one of " + typeof(T).Name);
		return value;
	}

	static void Do(string command, string rest)
	{
		string[] xy = rest.Split(' ');
		switch (command)
		{
		case "click":
			// Only buttons drawn in the last frame can be clicked, and their text is trimmed and
			// compared ignoring case.
			GUI.Drawn button = GUI.drawn.FirstOrDefault(d => d.button && string.Equals(d.text.Trim(), rest, StringComparison.OrdinalIgnoreCase));
			if (button == null) throw new ArgumentException("no button \"" + rest + "\" on the screen");
			// The click lands on the centre, so a button at (350, 200, 100x30) is clicked at (400,
			// 215).
			Input.Click(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2);
			Scene.Run(2);
			break;
		// "tap 10" with no Y fails on xy[1] with IndexOutOfRangeException, which Main reports.
		case "tap": Input.Tap(float.Parse(xy[0]), float.Parse(xy[1])); Scene.Run(1); break;
		case "press": Input.Press(rest); Scene.Run(1); break;
		case "hold": Input.Hold(rest); Scene.Run(1); break;
		case "release": Input.Release(rest); Scene.Run(1); break;
		case "run": Scene.RunSeconds(float.Parse(rest)); break;
		case "where": Where(rest); break;
		// With no argument the event gets an empty string.
		case "android": Store(typeof(IABAndroidManager), xy[0], xy.Length > 1 ? xy[1] : ""); Scene.Run(1); break;
		case "ios": Store(typeof(StoreKitManager), xy[0], xy.Length > 1 ? xy[1] : ""); Scene.Run(1); break;
		default: throw new ArgumentException("unknown command " + command);
		}
	}

	static void Where(string name)
	{
		// A name that is not found throws, which Main reports. Velocity is printed only for
		// objects with a rigidbody.
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no active object named " + name);
		Console.WriteLine(name + ": position " + go.transform.position + ", rotation " + go.transform.eulerAngles
			+ (go.rigidbody != null ? ", velocity " + go.rigidbody.velocity : ""));
	}

	/// <summary>Plays the store's native side, which answers unpaid: no purchase succeeds from here.</summary>
	static void Store(Type manager, string eventName, string arg)
	{
		// Any event name starting this way, in any case, is refused before the lookup.
		if (eventName.StartsWith("purchaseSucce", StringComparison.OrdinalIgnoreCase)) throw new ArgumentException("the store answers unpaid");
		// The manager must have a public static method named "Raise" plus the event name, matched
		// ignoring case.
		MethodInfo raise = manager.GetMethod("Raise" + eventName, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
		if (raise == null) throw new ArgumentException("no store event " + eventName);
		// Each parameter is built from the one argument. A bool uses bool.Parse, so other text
		// throws FormatException, and a string gets the text itself. Any other parameter gets a
		// list of StoreKitProduct, one per comma-separated id, so "a,b" gives two products.
		raise.Invoke(null, raise.GetParameters().Select(p => p.ParameterType == typeof(bool) ? bool.Parse(arg)
			: p.ParameterType == typeof(string) ? arg
			: (object)arg.Split(',').Select(id => new StoreKitProduct { productIdentifier = id }).ToList()).ToArray());
	}

	static void PrintScreen()
	{
		// The URL is printed once and then cleared, so each opening shows after one command only.
		if (Application.openedURL != null) Console.WriteLine("opened in the browser: " + Application.openedURL);
		Application.openedURL = null;
		Console.WriteLine("screen:");
		foreach (GUI.Drawn d in GUI.drawn) Console.WriteLine("  " + d);
	}
}
