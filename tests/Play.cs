/*
 * Each test captures the console in the constructor and restores it in Dispose. Start builds a
 * Host for a scene and runs its script, and Run feeds further lines to that same host. The static
 * helpers look scene objects up by name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using ALRATIX.Basketball.Managers;
using ALRATIX.Basketball.Utils;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Starts a scene through the example host on a fresh engine, with the game's static state reset,
	/// the store unpaid and the console captured.
	/// </summary>
	public abstract class Play : IDisposable
	{
		private readonly TextWriter console = Console.Out;
		private readonly StringWriter output = new StringWriter();
		private Host host;

		protected Play()
		{
			Console.SetOut(output);
			Engine.Reset();
			// Clears the private static isInitializing flag through reflection so the next scene
			// starts its initializer again.
			typeof(GameInitializer).GetField("isInitializing", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
			Events.ShootInit = null;
			Events.ShootBall = null;
			Events.BallHooped = null;
			Events.SpawnBall = null;
			Events.ScoreBoardUpdate = null;
			Prime31.IAP.paid = productId => false;
		}

		public void Dispose()
		{
			Console.SetOut(console);
		}

		protected string[] Output
		{
			// The final newline leaves an empty last entry, which Count and Contains just ignore.
			get { return output.ToString().Split(Environment.NewLine); }
		}

		protected void Start(string scene, string input = "")
		{
			host = new Host(scene);
			Run(input);
		}

		protected void Run(string input)
		{
			// Each line runs as its own host command; an empty script still sends one empty line.
			foreach(string line in input.Split('\n'))
			{
				host.Run(line);
			}
		}

		protected static GameObject Find(string name)
		{
			return GameObject.Find(name);
		}

		protected static T Find<T>(string name)
		{
			// Throws if no object has that name, so a missing object fails the test at the lookup
			// rather than at the assertion.
			return GameObject.Find(name).GetComponent<T>();
		}

		protected static string Label(string name)
		{
			return Find<Text>(name).text;
		}

		protected static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		protected int Count(string line)
		{
			return Output.Count(l => l == line);
		}
	}
}
