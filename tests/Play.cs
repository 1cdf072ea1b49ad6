using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the example program does and reads back what it printed.
static class Play {
	// Starts a new game on the scene stand-in with the settings given as KEY=VALUE (none: a first run).
	public static string Start(bool path = false, params string[] settings) {
		File.WriteAllLines("playerprefs.txt", settings);
		typeof(PlayerPrefs).GetField("values", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		return Capture(() => Host.Start(path));
	}

	public static string Run(params string[] commands) {
		return Capture(() => Array.ForEach(commands, Host.Execute));
	}

	static string Capture(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		Assert.DoesNotContain("Exception", output.ToString());
		return output.ToString();
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static MainClass Main { get { return Find("PlayerHolder").GetComponent<MainClass>(); } }
	public static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }

	// A private field of a script, as the inspector's debug view shows it.
	public static T Field<T>(object script, string name) {
		return (T)script.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).GetValue(script);
	}
	public static object Call(object script, string name, params object[] args) {
		return script.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(script, args);
	}
	public static void SetField(object script, string name, object value) {
		script.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).SetValue(script, value);
	}

	// Clicks StartButton and runs until the player has slowed down in the first world.
	public static string StartRun() { return Run("click 400 240", "frames 60"); }
}
