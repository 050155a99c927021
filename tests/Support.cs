using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, from a clean slate: the engine, the stand-ins and the game's statics.</summary>
public static class Play
{
	public static void Start(params string[] args)
	{
		foreach (Type t in typeof(GameGUI).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
			t.TypeInitializer?.Invoke(null, null);
		MadLevelManager.MadLevel.Reset();
		Game.Start(args);
	}

	public static void Do(params string[] commands) { foreach (string c in commands) Game.Do(c); }

	public static GameObject Find(string name) { return Host.Find(name); }

	public static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }

	/// <summary>Fails on any exception a script threw.</summary>
	public static void NoErrors() { Assert.Empty(Host.Errors); }
}
