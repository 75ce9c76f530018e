/*
 * Gives each test a fresh player run in its own temporary data folder, with a fixed culture and
 * random seed and with the engine log collected in Output. Start and Run clear Output before each
 * step, so Shown copies it right after "show". Run fails the test if the log has any line starting
 * with "error" or "no ".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new run of the app in the player, with its own data folder, driven by the player's commands.
public abstract class PlayerTest : IDisposable
{
	protected readonly List<string> Output = new List<string>();
	protected readonly string Data = Directory.CreateTempSubdirectory().FullName;

	protected PlayerTest()
	{
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		UnityEngine.Random.InitState(3);
		// Every engine log line goes into Output, which Run checks and Shown returns.
		Engine.Log = Output.Add;
	}

	protected void Start(string server = "http://127.0.0.1:1/", string account = null)
	{
		Output.Clear();
		Player.Start(Data, server, account);
		Player.Run("wait 0.1");
	}

	protected void Run(params string[] commands)
	{
		Output.Clear();
		foreach (string command in commands) Player.Run(command);
		Assert.DoesNotContain(Output, l => l.StartsWith("error") || l.StartsWith("no "));
	}

	protected void Level(int level) { Start(); Run("click Saver StartLevel " + level, "wait 1"); }

	/// <summary>
	/// First throws if no object has that name.
	/// </summary>
	protected static T Get<T>(string name) { return Engine.Objects.First(o => o.name == name).GetComponent<T>(); }

	/// <summary>
	/// GameObject.Find returns only active objects, so an inactive one reads as false.
	/// </summary>
	protected static bool Active(string name) { return GameObject.Find(name) != null; }

	protected List<string> Shown() { Run("show"); return Output.ToList(); }

	public virtual void Dispose() { Directory.Delete(Data, true); }
}
