using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene, time and input in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the game: empty scene, no prefs, nothing loaded.
/// </summary>
public abstract class SceneTest
{
	readonly StringWriter output = new StringWriter();

	protected SceneTest()
	{
		Engine.Reset();
		Recorder.got.Clear();
		Console.SetOut(output);
		GoogleMobileAd.IsInited = false;
		AdsControler.show = true;
		typeof(AdsControler).GetField("requesAds", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	protected string[] Lines() => output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

	/// <summary>
	/// Every live object of that name, each renamed so that the next call finds only new ones.
	/// </summary>
	protected static List<GameObject> Take(string name)
	{
		var found = new List<GameObject>();
		for (GameObject g; g = GameObject.Find(name); g.name = "taken")
			found.Add(g);
		return found;
	}
}
