// Each test starts the console player afresh (prefs in memory) and fails if the engine logged an error.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class PlayerTest : IDisposable
{
	protected PlayerTest()
	{
		Engine.output = null;
		Player.Start(null);
		UnityEngine.Random.InitState(1);
	}

	/// <summary>Runs the player's commands in order.</summary>
	protected static void Do(params string[] commands)
	{
		foreach (string c in commands) Player.Execute(c);
	}

	protected static T Find<T>(string name) where T : Component { return Player.Target(name).GetComponent<T>(); }
	protected static bool Active(string name) { return GameObject.Find(name) != null; }
	protected static bool Logged(string text) { return Engine.log.Any(l => l.Contains(text)); }
	protected static string Text(string name) { return Find<UnityEngine.UI.Text>(name).text; }
	protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }

	public void Dispose()
	{
		Assert.True(Engine.errorCount == 0, string.Join("\n", Engine.log.Where(l => l.StartsWith("[error]"))));
	}
}
