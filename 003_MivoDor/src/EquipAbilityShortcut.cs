using UnityEngine;
using System.Text;

namespace MivoDor
{
	//##################################
	/// <summary>
	/// Ability shortcut for equipment abilities.
	/// </summary>
	public class EquipAbilityShortcut : AbilityShortcut
	{
		private EquipShortcut equipment;
		private EquipmentAbility equipAbility;
		
		private int index = 0;
		
		//--------------------------------------------------
		
		/// <summary>
		/// Creates a new equipment ability shortcut.
		/// </summary>
		/// <param name="equipment">Equipment reference.</param>
		/// <param name="equipAbility">Equipment ability reference.</param>
		/// <param name="index">Ability index.</param>
		public EquipAbilityShortcut(EquipShortcut equipment, EquipmentAbility equipAbility, int index)
		{
			this.equipment = equipment;
			this.equipAbility = equipAbility;
			this.index = index;
			
			this.id = this.equipAbility.ability.abilityID;
			this.level = this.equipAbility.ability.level;
			this.useLevel = this.equipAbility.ability.level;
			this.state = AbilityState.Equipment;
			
			if(this.Setting != null)
			{
				// The level is capped at the number of levels the setting defines.
				if(this.level > this.Setting.level.Length)
				{
					this.level = this.Setting.level.Length;
				}
				this.InitVariables();
				this.RegisterUpdateVariables();
				// Use counts are reset against the active group's leader, not the equipment's
				// wearer.
				this.ResetUseCount(ORK.Game.ActiveGroup.Leader, UseCountResetType.All);
			}
		}
		
		//##################################
		// getter

		// Points for learning the next level.
		public override int LevelPoints
		{
			get
			{
				// An index outside the equipment's learn point array reports 0 points, and
				// CheckLevelUp then adds nothing.
				if(this.index >= 0 && this.index < this.equipment.AbilityLearnPoints.Length)
				{
					return this.equipment.AbilityLearnPoints[this.index];
				}
				return 0;
			}
		}
		
		// Points for learning a new level always at least 0.
		public override int MinLevelPoints
		{
			get
			{
				return 0;
			}
		}
		
		// Points for learning a new level.
		public override int MaxLevelPoints
		{
			get
			{
				return this.equipAbility.learnPoints;
			}
		}
		
		/// <summary>
		/// Gets the equipment.
		/// </summary>
		/// <value>The equipment.</value>
		public EquipShortcut Equipment
		{
			get
			{
				return this.equipment;
			}
		}
		
		/// <summary>
		/// Gets the equipment ability.
		/// </summary>
		/// <value>The equipment ability.</value>
		public EquipmentAbility EquipmentAbility
		{
			get
			{
				return this.equipAbility;
			}
		}
		
		//##################################
		// public
		
		/// <summary>
		/// Creates a handler that contains all variables in shortcuts.
		/// </summary>
		/// <returns>The selected data handler.</returns>
		public override SelectedDataHandler GetSelectedData()
		{
			SelectedDataHandler data = base.GetSelectedData();
			data.Change("equipment", this.equipment, ListChangeType.Set);
			return data;
		}
		
		/// <summary>
		/// Uses experience or status values, split up the value to individual combatants outside.
		/// </summary>
		/// <param name="combatant">Combatant for accessing variables.</param>
		/// <param name="points">Experience points to invest.</param>
		public override void UsesExperience(Combatant combatant, int points)
		{
			if(this.equipAbility != null && LevelUpType.Uses == this.equipAbility.learnType)
			{
				this.CheckLevelUp(combatant, points);
			}
		}
		
		/// <summary>
		/// Checks for leveling up with the given points or status values, split up the value to individual combatants outside.
		/// </summary>
		/// <param name="combatant">Combatant for accessing variables.</param>
		/// <param name="points">Points to use.</param>
		public override void CheckLevelUp(Combatant combatant, int points)
		{
			// Once the points reach the maximum, further points are ignored, so Learn cannot run
			// twice.
			if(this.equipAbility != null && this.LevelPoints < this.MaxLevelPoints)
			{
				if(this.index >= 0 && this.index < this.equipment.AbilityLearnPoints.Length)
				{
					this.equipment.AbilityLearnPoints[this.index] += points;
				}
				
				// Points may overshoot, e.g. 80 plus 30 gives 110 against 100. The overshoot is
				// kept and the ability is learned once.
				if(this.LevelPoints >= this.MaxLevelPoints)
				{
					this.equipAbility.Learn(combatant);
					// The equipment's abilities are rechecked after Learn, so the check sees the
					// newly learned ability.
					this.equipment.CheckAbilities(combatant);
				}
			}
		}
		
		/// <summary>
		/// Return true if levelup calculates new level outside.
		/// </summary>
		/// <returns><c>true</c> if can level up; otherwise, <c>false</c>.</returns>
		public override bool CanLevelUp()
		{
			// Every learn type except None can level up until the maximum is reached.
			return this.equipAbility.learnType != LevelUpType.None && this.LevelPoints < this.MaxLevelPoints;
		}
		
		/// <summary>
		/// Return true if can level up in learn type spend.
		/// </summary>
		/// <returns><c>true</c>, if level up spend was caned, <c>false</c> otherwise.</returns>
		/// <param name="combatant">Combatant for accessing variables.</param>
		public override bool CanLevelUpSpend(Combatant combatant)
		{
			return LevelUpType.Spend == this.equipAbility.learnType && this.LevelPoints < this.MaxLevelPoints &&
				combatant.Status[this.equipAbility.expID].GetValue() >= this.equipAbility.learnPoints-this.LevelPoints;
		}

		/// <summary>
		/// Spend experience points to level up skill.
		/// </summary>
		/// <param name="combatant">Combatant for accessing variables.</param>
		public override void SpendExperience(Combatant combatant)
		{
			if(this.CanLevelUpSpend(combatant))
			{
				// Cost is the remaining gap, e.g. learnPoints 100 and 40 gathered gives 60 taken
				// from status value expID.
				int value = this.equipAbility.learnPoints - this.LevelPoints;
				// The amount is taken before CheckLevelUp adds it, because LevelPoints changes
				// afterwards. It is deducted only after the points were added, and only if
				// CanLevelUpSpend held.
				this.CheckLevelUp(combatant, value);
				combatant.Status[this.equipAbility.expID].AddValueAccess(-value, false, true, true, false, false, false, null);
			}
		}
		
		/// <summary>
		/// Level up cost string for spending exp, if enough exp is present.
		/// </summary>
		/// <returns>The up cost string.</returns>
		/// <param name="combatant">Combatant for accessing variables.</param>
		public override string GetLevelUpCostString(Combatant combatant)
		{
			if(this.CanLevelUp())
			{
				int value = this.equipAbility.learnPoints - this.LevelPoints;
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				ORK.TextDisplaySettings.useCostDisplay.AddStatusValue(
					ref builder, 
					LevelUpType.Uses == this.equipAbility.learnType? -1 : this.equipAbility.expID,
					value,
					false);
				return builder.ToString();
			}
			// An empty string is returned when no level up is possible.
			return "";
		}
		
		//##################################
		// public
		
		/// <summary>
		/// Registers required value changed events to companions.
		/// </summary>
		/// <param name="c">The combatant for accessing variables.</param>
		public override void RegisterStatusChanges(Combatant c)
		{
			if(this.equipAbility != null)
			{
				if(LevelUpType.Auto == this.equipAbility.learnType)
				{
					// Only Auto abilities listen to the status value. UnregisterStatusChanges must
					// use the same condition so that -= removes this handler.
					c.Status[this.equipAbility.expID].ValueChanged += StatusValueChanged;
				}
			}
		}
		
		/// <summary>
		/// Unregisters required value changed events to companions.
		/// </summary>
		/// <param name="c">The combatant for accessing variables.</param>
		public override void UnregisterStatusChanges(Combatant c)
		{
			if(this.equipAbility != null)
			{
				if(LevelUpType.Auto == this.equipAbility.learnType)
				{
					c.Status[this.equipAbility.expID].ValueChanged -= StatusValueChanged;
				}
			}
		}
		
		/// <summary>
		/// Raises the status value changed event, for automatic learning.
		/// </summary>
		/// <param name="c">Combatant for accessing variables.</param>
		/// <param name="id">Changed status affect ID.</param>
		/// <param name="change">Change value.</param>
		public override void StatusValueChanged(Combatant c, int id, int change)
		{
			if(this.equipAbility != null &&
				LevelUpType.Auto == this.equipAbility.learnType && this.equipAbility.expID == id)
			{
				// The change is added as points as it is, so its sign carries through.
				this.CheckLevelUp(c, change);
			}
		}
	}
}
