using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays typed events through the example's scenes, as a player would.
public abstract class Play
{
	protected Play()
	{
		Host.Register();
		Engine.Reset();
	}

	protected static void Start(string scene)
	{
		Engine.Load(Engine.Scenes.FindIndex(s => s.name == scene));
		Engine.Frame();
	}

	protected static void Do(params string[] events)
	{
		foreach (string e in events) Host.Do(e);
	}

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static float Scale(string name) => Find(name).transform.localScale.x;
	protected static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

	// The sprites under an object, in order ("-" for none).
	protected static string Sprites(string name) =>
		string.Join(" ", Find(name).GetComponentsInChildren<SpriteRenderer>().Select(s => s.sprite ? s.sprite.name : "-"));

	protected static string Output(Action act)
	{
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { act(); } finally { Console.SetOut(old); }
		return output.ToString();
	}
}
