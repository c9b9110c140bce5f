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
		/// Clears the engine, then starts a new game through the game starter on the shipped data
		/// with the status values the tests add.
		/// </summary>
		public static GameStarter Start()
		{
			Host.Reset();
			GameStarter starter = Program.CreateStarter(TestGame.AddStatusValues(Program.LoadProject(Program.FindData())));
			TestGame.Frames(3);
			return starter;
		}

		/// <summary>
		/// Adds HP (consumable, up to Max HP) and EXP (levels along the hero's curve) after the
		/// shipped Strength and Max HP, as the edition's cap of 2 keeps them out of the shipped
		/// data, and saves them into the project.
		/// </summary>
		public static ORKProjectAsset AddStatusValues(ORKProjectAsset project)
		{
			ORK.Initialize(project);
			StatusValueSetting hp = ORK.StatusValues.Get(ORK.StatusValues.Add());
			hp.languageInfo[0].name = "HP";
			hp.type = StatusValueType.Consumable;
			hp.maxStatusID = BattleTests.MaxHP;
			hp.deathOn = StatusValueDeathType.OnMinimum;
			hp.maxValue = 9999;
			StatusValueSetting exp = ORK.StatusValues.Get(ORK.StatusValues.Add());
			exp.languageInfo[0].name = "EXP";
			exp.type = StatusValueType.Experience;
			exp.expType = ExperienceType.Level;
			exp.maxValue = 999999;

			LearnStatusValue curve = new LearnStatusValue();
			curve.type = StatDevType.Curve;
			curve.levelValue = new int[] { 0, 10, 30, 60, 100, 150, 210, 280, 360, 450 };
			ORK.StatusDevelopments.Get(0).statusValue[3] = curve;
			foreach(CoreSettings settings in new CoreSettings[] { ORK.StatusValues, ORK.StatusDevelopments })
			{
				project.AddData(settings.FILENAME, settings.GetData().GetDataFile(settings.FILENAME, false));
			}
			return project;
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
