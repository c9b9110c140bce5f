/*
 * Checks when status requirements on an ability hold, across battle, casting, equipment,
 * inventory, research and AI state. Learn gives a combatant an ability with use requirements
 * switched on. Usable swaps in one StatusRequirement at a time and asks the ability whether it can
 * be used, so each call tests just that one requirement. Most tests check a set of requirement
 * types once before and once after changing the combatant, expecting them to fail and then to
 * hold. The last test turns to automatic status effects, on a combatant loaded from a save and on
 * one created after it.
 */
using System.Collections.Generic;
using MivoDor.AI;
using MivoDor.Behaviours;
using MivoDor.Bonus;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	public class RequirementTests
	{
		/// <summary>
		/// Learns an ability that hits the HP by the damage and uses status requirements.
		/// </summary>
		private static AbilityShortcut Learn(Combatant combatant, int damage)
		{
			// The attack comes from the battle tests' helper. Its level 0 active part carries the
			// use requirements changed below.
			int id = BattleTests.AddAttack(damage);
			ActiveAbility active = ORK.Abilities.Get(id).level[0].active;
			active.useRequirements = true;
			active.requirement = new SimpleCombatantRequirement();
			combatant.Abilities.Learn(id, 1, false, false);
			return combatant.Abilities.Get(id);
		}

		/// <summary>
		/// Makes the requirement the ability's only use requirement and tells if the combatant can use it.
		/// </summary>
		private static bool Usable(Combatant combatant, AbilityShortcut ability, StatusNeeded type,
			int id, bool isValid, float atLeast = 0)
		{
			// The array is replaced rather than added to, so earlier calls leave no requirement
			// behind.
			ORK.Abilities.Get(ability.ID).level[0].active.requirement.req = new StatusRequirement[] { Requirement(type, id, isValid, atLeast) };
			return ability.CanUse(combatant, false, false);
		}

		private static StatusRequirement Requirement(StatusNeeded type, int id, bool isValid, float atLeast)
		{
			StatusRequirement requirement = new StatusRequirement();
			requirement.type = type;
			requirement.id = id;
			requirement.isValid = isValid;
			// Every requirement built here checks value >= atLeast. The value only decides a case
			// where a test raises atLeast, as with the attribute, inventory and slot count checks.
			requirement.check.type = ValueCheckType.IsGreaterEqual;
			requirement.check.value = new FloatValue(atLeast);
			return requirement;
		}

		[Fact]
		public void BattleRequirementsHoldInTheGridBattleTurnAndMenuAndNotOutsideIt()
		{
			Combatant enemy = BattleTests.SetUp(1, 1);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			AbilityShortcut ability = Learn(player, 1);
			player.Setting.bonus.useCustomBonus = true;
			player.Setting.bonus.custom = new StatusBonusSetting();
			// The move range bonus of 3 gives the GridMoveRange check a value to pass once the
			// grid battle runs.
			player.Setting.bonus.custom.gridMoveRangeBonus = 3;
			player.Status.ResetStatus();
			ORK.BattleGridCellTypes.Add();
			BattleGridComponent grid = new GameObject("Grid").AddComponent<BattleGridComponent>();
			// A 2 by 1 grid with one deployment column per side has two cells, one for the player
			// and one for the single enemy.
			grid.width = 2;
			grid.length = 1;
			grid.playerDeploymentColumns = 1;
			grid.enemyDeploymentColumns = 1;
			grid.CreateCells();
			BattleComponent battle = new GameObject("Battle").AddComponent<BattleComponent>();
			battle.gridObject = grid;
			battle.combatant = new BattleCombatant[] { new BattleCombatant() };
			battle.combatant[0].combatantID = enemy.Setting.RealID;
			battle.combatant[0].factionID = 1;
			StatusNeeded[] types = new StatusNeeded[] { StatusNeeded.InBattle, StatusNeeded.TurnState,
				StatusNeeded.IsChoosing, StatusNeeded.GridMoveRange };

			// "not in battle" is met outside battle
			Assert.True(Usable(player, ability, StatusNeeded.InBattle, 0, false));
			foreach(StatusNeeded type in types)
			{
				// Outside battle none of the four battle requirements can hold.
				Assert.False(Usable(player, ability, type, 0, true));
			}
			// One frame lets the new components start before Interact begins the battle.
			TestGame.Frames(1);
			Assert.True(battle.Interact());
			// Once the player is choosing in its battle menu, not-in-battle fails and all four
			// hold: in battle, turn state, choosing and grid move range.
			Assert.True(BattleTests.WaitForMenu(player));
			Assert.False(Usable(player, ability, StatusNeeded.InBattle, 0, false));
			foreach(StatusNeeded type in types)
			{
				Assert.True(Usable(player, ability, type, 0, true));
			}
		}

		[Fact]
		public void CastingAndActingRequirementsHoldWhileTheCombatantCastsAndActs()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			List<Combatant> self = new List<Combatant> { player };
			AbilityShortcut cast = Learn(player, 0);
			ActiveAbility casting = ORK.Abilities.Get(cast.ID).level[0].active;
			casting.targetSettings.type = TargetType.Self;
			// The first ability gets its own cast time, so using it leaves the player casting for
			// a while.
			casting.ownCastTime = true;
			casting.castTime = new CastTimeSettings();
			casting.castTime.useCastTime = true;
			AbilityShortcut ability = Learn(player, 1);
			ORK.Abilities.Get(ability.ID).level[0].active.targetSettings.type = TargetType.Self;
			// the hit on the user itself only lands while the user acts
			ValueChange hit = ORK.Abilities.Get(ability.ID).level[0].active.targetChange[0].consume[0];
			hit.useRequirements = true;
			// isValid false turns the InAction check around, so this hit is held back while the
			// user acts. The HP of 50 after the first use shows this, and setting isValid true
			// further down lets the hit land.
			hit.requirement = new StatusRequirement[] { Requirement(StatusNeeded.InAction, 0, false, 0) };

			Assert.False(Usable(player, ability, StatusNeeded.IsCasting, 0, true));
			Assert.True(cast.Use(player, self, true));
			// While casting, IsCasting holds but InAction does not, so casting does not count as
			// acting.
			Assert.True(Usable(player, ability, StatusNeeded.IsCasting, 0, true));
			Assert.False(Usable(player, ability, StatusNeeded.InAction, 0, true));
			// After 70 frames the cast is over and IsCasting fails again.
			TestGame.Frames(70);
			Assert.False(Usable(player, ability, StatusNeeded.IsCasting, 0, true));

			// The use requirements are emptied, so only the hit's own requirement decides the
			// outcome.
			ORK.Abilities.Get(ability.ID).level[0].active.requirement.req = new StatusRequirement[0];
			Assert.True(ability.Use(player, self, true));
			// HP stays at 50 because the hit's requirement fails while the user acts. With isValid
			// true the hit lands and takes 1, giving 49.
			Assert.Equal(50, player.Status[BattleTests.HP].GetValue());
			hit.requirement[0].isValid = true;
			Assert.True(ability.Use(player, self, true));
			Assert.Equal(49, player.Status[BattleTests.HP].GetValue());
		}

		[Fact]
		public void EquipmentInventoryAttributeAndEffectTypeRequirementsFollowTheCombatant()
		{
			TestGame.Start();
			ORK.AttackAttributes.Add();
			ORK.DefenceAttributes.Add();
			ORK.EquipmentParts.Add();
			ORK.EquipmentParts.Add();
			// There are two equipment parts: the weapon fits part 0 and the armor part 1. Class 0
			// allows both parts and both items, so the equips below can succeed.
			ORK.Weapons.Get(ORK.Weapons.Add()).partSet[0].equipPart[0] = true;
			ORK.Armors.Get(ORK.Armors.Add()).partSet[0].equipPart[1] = true;
			ORK.Classes.Get(0).availableEquipment.equipPart = new bool[] { true, true };
			ORK.Classes.Get(0).availableEquipment.weapon = new bool[] { true };
			ORK.Classes.Get(0).availableEquipment.armor = new bool[] { true };
			int effectID = ORK.StatusEffects.Add();
			// The combatant is created in a new group of its own, not in the active group.
			Combatant c = ORK.Combatants.Create(0, new Group(), false, false);
			c.Init();
			AbilityShortcut ability = Learn(c, 1);
			StatusNeeded[] equipment = new StatusNeeded[] { StatusNeeded.Weapon, StatusNeeded.Armor,
				StatusNeeded.WeaponItemType, StatusNeeded.ArmorItemType };

			// Attribute values are at least 100 and below 101: the check at 100 holds and the one
			// at 101 fails, for both kinds.
			Assert.True(Usable(c, ability, StatusNeeded.AttackAttribute, 0, true, 100));
			Assert.False(Usable(c, ability, StatusNeeded.AttackAttribute, 0, true, 101));
			Assert.True(Usable(c, ability, StatusNeeded.DefenceAttribute, 0, true, 100));
			Assert.False(Usable(c, ability, StatusNeeded.DefenceAttribute, 0, true, 101));
			// Inventory needs 2 of item 1, and the effect type check needs an applied effect of
			// type 0. Neither holds yet.
			Assert.False(Usable(c, ability, StatusNeeded.Inventory, 1, true, 2));
			Assert.False(Usable(c, ability, StatusNeeded.StatusEffectType, 0, true));
			foreach(StatusNeeded type in equipment)
			{
				Assert.False(Usable(c, ability, type, 0, true));
			}

			// After the item, the effect and both equipment pieces are added, every check that
			// failed above must hold.
			c.Inventory.Add(new ItemShortcut(1, 2), false, false, false);
			c.Status.Effects.Add(effectID, c, null, false, false, null);
			Assert.True(c.Equipment.EquipAccess(-1, new EquipShortcut(EquipSet.Weapon, 0, 1, 1), null, c, true));
			Assert.True(c.Equipment.EquipAccess(-1, new EquipShortcut(EquipSet.Armor, 0, 1, 1), null, c, true));
			Assert.True(Usable(c, ability, StatusNeeded.Inventory, 1, true, 2));
			Assert.True(Usable(c, ability, StatusNeeded.StatusEffectType, 0, true));
			foreach(StatusNeeded type in equipment)
			{
				Assert.True(Usable(c, ability, type, 0, true));
			}
		}

		[Fact]
		public void ResearchAndAIRequirementsFollowTheResearchedItemsAndEquippedAI()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			AbilityShortcut ability = Learn(player, 1);
			// The research tree gets two items, so item 1 can be researched while item 0 stays
			// untouched.
			ORK.ResearchTrees.Get(ORK.ResearchTrees.Add()).item = new ResearchItemSetting[] {
				new ResearchItemSetting(), new ResearchItemSetting() };
			player.Research.Add(0);
			ORK.AITypes.Add();
			int behaviourID = ORK.AIBehaviours.Add();
			int rulesetID = ORK.AIRulesets.Add();
			// One behaviour slot and one ruleset slot are added but left empty. The slot count
			// checks of at least 1 still fail until something is equipped in them.
			player.AI.AddAIBehaviourSlots(1);
			player.AI.AddAIRulesetSlots(1);
			StatusNeeded[] types = new StatusNeeded[] { StatusNeeded.ResearchTree, StatusNeeded.AIType,
				StatusNeeded.AIBehaviour, StatusNeeded.AIRuleset };

			foreach(StatusNeeded type in types)
			{
				Assert.False(Usable(player, ability, type, 0, true));
			}
			Assert.False(Usable(player, ability, StatusNeeded.AIBehaviourSlotCount, 0, true, 1));
			Assert.False(Usable(player, ability, StatusNeeded.AIRulesetSlotCount, 0, true, 1));

			// Starting research on item 1 of tree 0 and equipping the behaviour and ruleset in
			// slot 0 make all the checks above hold.
			Assert.True(player.Research.Get(0).GetItems()[1].StartResearch());
			Assert.True(player.AI.EquipAIBehaviourAccess(behaviourID, 0, false, false, false));
			Assert.True(player.AI.EquipAIRulesetAccess(rulesetID, 0, false, false, false));
			foreach(StatusNeeded type in types)
			{
				Assert.True(Usable(player, ability, type, 0, true));
			}
			Assert.True(Usable(player, ability, StatusNeeded.AIBehaviourSlotCount, 0, true, 1));
			Assert.True(Usable(player, ability, StatusNeeded.AIRulesetSlotCount, 0, true, 1));
			// ResearchItem uses id for the tree and id2 for the item. With id2 left unset the
			// check fails; set to 1 it points at the started item and passes.
			ORK.Abilities.Get(ability.ID).level[0].active.requirement.req[0] = Requirement(StatusNeeded.ResearchItem, 0, true, 0);
			Assert.False(ability.CanUse(player, false, false));
			ORK.Abilities.Get(ability.ID).level[0].active.requirement.req[0].id2 = 1;
			Assert.True(ability.CanUse(player, false, false));
		}

		[Fact]
		public void EffectAppliesBelowAStatusValueAndEndsAboveItOnSetUpAndLoadedCombatants()
		{
			TestGame.Start();
			int id = ORK.StatusEffects.Add();
			StatusEffectSetting effect = ORK.StatusEffects.Get(id);
			effect.autoApply = true;
			// The effect applies when HP falls below 20 (IsLess) and is removed when HP is at
			// least 20, so the two rules never both hold.
			effect.applyRequirement = new StatusRequirement[] { Requirement(StatusNeeded.StatusValue, BattleTests.HP, true, 20) };
			effect.applyRequirement[0].check.type = ValueCheckType.IsLess;
			effect.autoRemove = true;
			effect.removeRequirement = new StatusRequirement[] { Requirement(StatusNeeded.StatusValue, BattleTests.HP, true, 20) };
			// Saving and loading first makes the leader a loaded combatant, while the member is
			// created after the load, so both kinds are checked.
			ORK.SaveGame.Save(0);
			ORK.SaveGame.Load(0);
			TestGame.Frames(60);
			Combatant member = ORK.Combatants.Create(0, ORK.Game.ActiveGroup, false, false);
			member.Init();

			// For a combatant at 50 HP, as in the casting test, -35 takes HP to 15, under 20, and
			// +15 takes it to 30, at or above 20. A frame after each change lets the automatic
			// check run.
			foreach(Combatant c in new Combatant[] { ORK.Game.ActiveGroup.Leader, member })
			{
				TestGame.Frames(1);
				Assert.False(c.Status.Effects.IsApplied(id));
				c.Status[BattleTests.HP].AddValue(-35, false, false, false, false, false, false, null);
				TestGame.Frames(1);
				Assert.True(c.Status.Effects.IsApplied(id));
				c.Status[BattleTests.HP].AddValue(15, false, false, false, false, false, false, null);
				TestGame.Frames(1);
				Assert.False(c.Status.Effects.IsApplied(id));
			}
		}
	}
}
