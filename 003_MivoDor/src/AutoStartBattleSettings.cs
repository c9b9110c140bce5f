/*
 * Decides whether an enemy combatant should automatically start a battle with the player group,
 * based on range, move detection and optional start requirements. SetData reads the trigger flags
 * and builds the range, move detection and requirement objects only when their flags call for
 * them, so those fields can stay null. Check tests either the given target alone or each spawned
 * member of the target's group. A combatant passes when an enabled trigger fires and
 * CheckRequirements accepts it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	public class AutoStartBattleSettings : BaseData
	{
		[ORKEditorHelp("Only Leader", "Only check the leader of the player group.\n" +
			"If disabled, checks spawned members of the player group (only 1 has to be in range/detected and match the requirements).", "")]
		public bool onlyLeader = true;


		[ORKEditorHelp("Use Nearest Battle", "Use the nearest 'Battle' component in the scene.\n" +
			"If disabled or none found, a new battle will be created.", "")]
		public bool useNearestArena = false;

		[ORKEditorHelp("Nearest Range", "The range in which to check for available 'Battle' components.\n" +
			"Range is in world units from the combatant.", "")]
		[ORKEditorInfo(indent = true)]
		[ORKEditorLayout("useNearestArena", true, endCheckGroup = true)]
		public float arenaRange = 20;


		[ORKEditorInfo(separator = true, labelText = "Battle Start Range", endFoldout = true)]
		[ORKEditorLayout("useRange", true, endCheckGroup = true)]
		public RangeValue range;

		[ORKEditorHelp("Auto Start Battles", "Automatically start battles when the player comes within a defined range of this combatant.\n" +
			"Only used when the player and this combatant are enemies and there is currently no battle running.", "")]
		[ORKEditorInfo("Start on Range", "The battle starts when the player is within a defined range to the enemy.", "")]
		public bool useRange = false;


		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("useMoveDetection", true, endCheckGroup = true, autoInit = true)]
		public BattleStartMoveDetection moveDetection;

		[ORKEditorHelp("Use Move Detection", "Automatically start battles when the player is detected (sight, movement) by this combatant.\n" +
			"Only used when the player and this combatant are enemies and there is currently no battle running.", "")]
		[ORKEditorInfo("Start on Move Detection", "The battle starts when the player's move is detected by the enemy (sight, movement).\n" +
			"Checks range and angles and can additionally use a raycast to determine if objects are between enemy and player.", "")]
		public bool useMoveDetection = false;


		[ORKEditorInfo(separator = true, endFoldout = true)]
		[ORKEditorLayout("requirementType", RequirementTargetType.None, elseCheckGroup = true, endCheckGroup = true, endGroups = 2, autoInit = true)]
		public SimpleCombatantRequirement requirement;

		[ORKEditorHelp("Use Requirements", "Select if status requirements and variable conditions will be checked:\n" +
			"- None: No requirements.\n" +
			"- User: The user will be checked (i.e. this combatant).\n" +
			"- Target: The target will be checked (i.e. the player).\n" +
			"The battle will only start if the check is valid.", "")]
		[ORKEditorInfo("Start Requirements", "The battle only starts when defined requirements are valid.", "")]
		[ORKEditorLayout(new string[]{"useRange", "useMoveDetection"}, new object[]{true, true}, needed = Needed.One)]
		public RequirementTargetType requirementType = RequirementTargetType.None;


		public AutoStartBattleSettings()
		{
		
		}

		/// <summary>
		/// With useRange true, a range of 2.0 is created; otherwise range stays null, which is fine
		/// because Check only reads range when useRange is set.
		/// </summary>
		public AutoStartBattleSettings(bool useRange)
		{
			this.useRange = useRange;

			if(this.useRange)
			{
				this.range = new RangeValue(2.0f);
			}
		}


		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// Everything below runs only if the data holds an "autoStartBattles" bool; without
			// that key this method changes none of these fields.
			if(data.Contains<bool>("autoStartBattles"))
			{
				data.Get("autoStartBattles", ref this.useRange);
				if(this.useRange)
				{
					this.range = new RangeValue();
					this.range.SetData(data.GetFile("battleStartRange"));
				}

				data.Get("useAutoStartMoveDetection", ref this.useMoveDetection);
				if(this.useMoveDetection)
				{
					this.moveDetection = new BattleStartMoveDetection();
					this.moveDetection.SetData(data.GetFile("autoStartMoveDetection"));
				}


				data.GetEnum<RequirementTargetType>("autoStartBattleRequirementType", ref this.requirementType);
				// A requirement is built only when a target type is chosen and at least one
				// trigger is on. If both triggers are off, requirement stays null, but Check never
				// reaches CheckRequirements then, because no trigger can pass first.
				if(this.requirementType != RequirementTargetType.None &&
                (this.useRange || this.useMoveDetection))
				{
					this.requirement = new SimpleCombatantRequirement();
					this.requirement.SetData(data.GetFile("autoStartBattleRequirement"));
				}
			}
		}


		public bool Check(Combatant user, Combatant target)
		{
			if(this.onlyLeader)
			{
				// Short-circuit order matters: requirements are evaluated only after range or move
				// detection succeeds. This also keeps a disabled trigger's possibly null object
				// from being touched.
				return ((this.useRange && this.range.InRange(user, target)) ||
					(this.useMoveDetection && this.moveDetection.Check(user, target))) &&
					this.CheckRequirements(user, target);
			}
			else
			{
				// Each entry is checked in order, and the loop returns true at the first member
				// that passes both a trigger and the requirements. Null entries and members
				// without a GameObject (not spawned in the scene) are skipped.
				List<Combatant> group = target.Group.GetGroup();
				for(int i = 0; i < group.Count; ++i)
				{
					if(group[i] != null && group[i].GameObject != null)
					{
						if((this.useRange && this.range.InRange(user, group[i])) ||
							(this.useMoveDetection && this.moveDetection.Check(user, group[i])))
						{
							if(this.CheckRequirements(user, group[i]))
							{
								return true;
							}
						}
					}
				}
				// Reached when the group is empty or no spawned member passes, so no battle
				// starts.
				return false;
			}
			
		}

		/// <summary>
		/// Picks whose status is checked. None passes without any check, User checks this
		/// combatant, and Target checks the player member being tested. Any other enum value also
		/// returns true.
		/// </summary>
		public bool CheckRequirements(Combatant user, Combatant target)
		{

			if(this.requirementType == RequirementTargetType.None)
			{
				return true;
			}
			else if(RequirementTargetType.User == this.requirementType)
			{
				return this.requirement.Check(user);
			}
			else if(RequirementTargetType.Target == this.requirementType)
			{
				return this.requirement.Check(target);
			}

			return true;
		}
	}
}
