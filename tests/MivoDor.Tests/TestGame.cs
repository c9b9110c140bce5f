using MivoDor;
using MivoDor.Behaviours;
using UnityEngine;
using Xunit;

// The game, its engine stand-in and the frameworks are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MivoDor.Tests
{
	/// <summary>
	/// Starts the game the way the example does: the shipped project data, a game starter, frames.
	/// </summary>
	public static class TestGame
	{
		/// <summary>
		/// Clears the engine, then starts a new game through the game starter on the shipped data.
		/// </summary>
		public static GameStarter Start()
		{
			Host.Reset();
			GameStarter starter = Program.CreateStarter(Program.LoadProject(Program.FindData()));
			TestGame.Frames(3);
			return starter;
		}

		/// <summary>
		/// Runs frames of the engine stand-in.
		/// </summary>
		public static void Frames(int count, float deltaTime = 1.0f / 60.0f)
		{
			for(int i = 0; i < count; i++)
			{
				Host.Frame(deltaTime);
			}
		}
	}
}
