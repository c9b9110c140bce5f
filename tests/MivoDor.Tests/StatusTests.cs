/*
 * Checks a combatant's status values through level, bonuses, status effects, death, regeneration
 * and saving. The status IDs come from BattleTests. The test game's leader starts at level 1 with
 * 10 strength and 50 of 50 HP, and the expected numbers below are counted from these.
 */
using MivoDor.Bonus;
using Xunit;

namespace MivoDor.Tests
{
	public class StatusTests
	{
		private const int Strength = BattleTests.Strength;

		private const int MaxHP = BattleTests.MaxHP;

		private const int HP = BattleTests.HP;

		private const int EXP = BattleTests.EXP;

		[Fact]
		public void StartValuesFollowLevelAndBonusesAndConsumablesStartFull()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			Assert.Equal(1, player.Status.Level);
			Assert.Equal(10, player.Status[Strength].GetValue());
			Assert.Equal(50, player.Status[MaxHP].GetValue());
			Assert.Equal(50, player.Status[HP].GetValue());
			Assert.Equal(10, player.Status[EXP].GetMaxValue());
			Assert.False(player.Status.IsDead);

			int id = ORK.Combatants.Add();
			StatusValueBonus bonus = new StatusValueBonus();
			bonus.statusID = MaxHP;
			bonus.bonus = 15;
			BonusSettings settings = ORK.Combatants.Get(id).bonus;
			settings.useCustomBonus = true;
			settings.custom = new StatusBonusSetting();
			settings.custom.statusBonus = new StatusValueBonus[] { bonus };
			Combatant other = ORK.Combatants.Create(id, new Group(), false, false);
			other.Init(3, 1);

			Assert.Equal(3, other.Status.Level);
			// Level 3 gives 70 max HP, as the experience test shows, and the custom bonus adds 15
			// to make 85. HP starts at that full value.
			Assert.Equal(85, other.Status[MaxHP].GetValue());
			Assert.Equal(85, other.Status[HP].GetValue());
		}

		[Fact]
		public void ExperienceLevelsUpOverSeveralLevelsAndStopsAtTheMaximumLevel()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;

			// 35 experience lifts level 1 to 3 in one call; experience stays 35 and max HP rises
			// to 70.
			player.Status[EXP].AddValue(35, false, false, true, false, false, false, null);
			Assert.Equal(3, player.Status.Level);
			Assert.Equal(70, player.Status[MaxHP].GetValue());
			Assert.Equal(35, player.Status[EXP].GetValue());

			// A huge gain stops at the maximum level 10, with experience capped at 450 and max HP
			// at 140. One frame runs before the level is read.
			player.Status[EXP].AddValue(100000, false, false, true, false, false, false, null);
			TestGame.Frames(1);
			Assert.Equal(10, player.Status.Level);
			Assert.Equal(140, player.Status[MaxHP].GetValue());
			Assert.Equal(450, player.Status[EXP].GetValue());
		}

		[Fact]
		public void StatusEffectGivesItsBonusUsesItsConditionAndEndsAfterItsTurns()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			int id = ORK.StatusEffects.Add();
			StatusEffectSetting poison = ORK.StatusEffects.Get(id);
			StatusValueBonus bonus = new StatusValueBonus();
			bonus.statusID = Strength;
			bonus.bonus = 5;
			poison.bonus.useCustomBonus = true;
			poison.bonus.custom = new StatusBonusSetting();
			poison.bonus.custom.statusBonus = new StatusValueBonus[] { bonus };
			StatusConditionSetting condition = new StatusConditionSetting();
			condition.statusID = HP;
			condition.simpleOperator = SimpleOperator.Sub;
			condition.setter = ValueSetter.Value;
			// The condition takes 10 HP at each turn end and the effect ends after two turn ends,
			// so HP goes 50, 40, 30.
			condition.value = new FloatValue(10);
			condition.setOn = StatusConditionSetOn.TurnEnd;
			poison.condition = new StatusConditionSetting[] { condition };
			poison.endAfter = EndAfterType.TurnEnd;
			poison.endAfterDuration = new FloatValue(2);

			Assert.True(player.Status.Effects.Add(id, player, null, false, false, null));
			Assert.True(player.Status.Effects.IsApplied(id));
			TestGame.Frames(1);
			Assert.Equal(15, player.Status[Strength].GetValue());

			player.Battle.TurnEnd();
			Assert.Equal(40, player.Status[HP].GetValue());
			Assert.True(player.Status.Effects.IsApplied(id));
			player.Battle.TurnEnd();
			Assert.Equal(30, player.Status[HP].GetValue());
			// The condition still applies on the turn the effect ends, and the strength bonus is
			// only gone after the next frame.
			Assert.False(player.Status.Effects.IsApplied(id));
			TestGame.Frames(1);
			Assert.Equal(10, player.Status[Strength].GetValue());
		}

		[Fact]
		public void DeathAtTheMinimumAndRegenerationRevivesOnlyWhenAsked()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;

			// Losing 60 from 50 stops at the minimum of 0 and kills the combatant.
			player.Status[HP].AddValue(-60, false, true, false, false, false, false, null);
			Assert.Equal(0, player.Status[HP].GetValue());
			Assert.True(player.Status.IsDead);
			Assert.Equal(CombatantDeathState.Dead, player.Status.DeathState);

			player.Status.Regenerate(false);
			Assert.True(player.Status.IsDead);
			player.Status.Regenerate(true);
			Assert.False(player.Status.IsDead);
			Assert.Equal(50, player.Status[HP].GetValue());

			// With noRegeneration on HP, regeneration leaves 50 − 20 = 30.
			ORK.StatusValues.Get(HP).noRegeneration = true;
			player.Status[HP].AddValue(-20, false, true, false, false, false, false, null);
			player.Status.Regenerate(false);
			Assert.Equal(30, player.Status[HP].GetValue());
		}

		[Fact]
		public void ConditionOnExperienceIsNotAddedAgainWhenTheStatusIsReset()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			int id = ORK.StatusEffects.Add();
			StatusConditionSetting condition = new StatusConditionSetting();
			condition.statusID = EXP;
			condition.setter = ValueSetter.Value;
			condition.value = new FloatValue(4);
			ORK.StatusEffects.Get(id).condition = new StatusConditionSetting[] { condition };

			Assert.True(player.Status.Effects.Add(id, player, null, false, false, null));
			TestGame.Frames(1);
			// Experience reading 4 after the reset shows the condition's value was not applied a
			// second time.
			player.Status.ResetStatus();
			Assert.Equal(4, player.Status[EXP].GetValue());
		}

		[Fact]
		public void LoadedAutoEffectIsNotEndedByAnAttack()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			int id = ORK.StatusEffects.Add();
			ORK.StatusEffects.Get(id).endOnAttack = true;
			StatusEffectCast cast = new StatusEffectCast();
			cast.effectCast = EffectCast.Add;
			cast.effectID = id;
			player.Setting.autoEffects.effect = new StatusEffectCast[] { cast };
			// ResetStatus applies the auto effect, so it is present before saving.
			player.Status.ResetStatus();
			Assert.True(player.Status.Effects.IsApplied(id));

			ORK.SaveGame.Save(0);
			ORK.SaveGame.Load(0);
			// Sixty frames let the load finish, and the leader is then read again from the active
			// group.
			TestGame.Frames(60);
			Combatant loaded = ORK.Game.ActiveGroup.Leader;
			// Even with endOnAttack set, the auto effect restored by loading is expected to
			// survive CheckEndAttack.
			loaded.Status.Effects.CheckEndAttack();
			Assert.True(loaded.Status.Effects.IsApplied(id));
		}
	}
}
