using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// A requirement on a combatant's status: a status value, status effect, attribute, level,
	/// ability, class, death, equipment, inventory, group, battle state, research or AI.
	/// </summary>
	public class StatusRequirement : BaseData
	{
		/// <summary>
		/// What is checked.
		/// </summary>
		[ORKEditorHelp("Type", "Select what will be checked.", "")]
		public StatusNeeded type = StatusNeeded.StatusValue;

		/// <summary>
		/// The ID of the checked status value, status effect, attribute, ability, class, weapon, armor,
		/// inventory content, combatant, research tree, AI behaviour, AI ruleset or type.
		/// </summary>
		[ORKEditorHelp("ID", "The ID of the checked status value, status effect, attack or defence attribute, " +
			"ability, class, weapon, armor, inventory content, combatant, research tree, AI behaviour, AI ruleset " +
			"or type (combatant, status effect, item or AI type).", "")]
		public int id = 0;

		/// <summary>
		/// The check of the value (status value, attribute, level, group size, inventory quantity, used AI slots).
		/// </summary>
		public ValueCheck check = new ValueCheck();

		/// <summary>
		/// The status effect or ability must be (or, if disabled, must not be) applied or learned,
		/// the combatant must be (not) dead, in battle, acting, casting, choosing or in its turn, the
		/// equipment, research or AI must (not) be given, the class or combatant must (not) match.
		/// </summary>
		[ORKEditorHelp("Is Valid", "If enabled, the checked thing must be given, otherwise it must not be given.", "")]
		public bool isValid = true;

		/// <summary>
		/// Check the class level instead of the base level.
		/// </summary>
		[ORKEditorHelp("Class Level", "The class level is checked instead of the base level.", "")]
		public bool classLevel = false;

		/// <summary>
		/// The second ID: the sub attribute of an attack or defence attribute, the research item of a
		/// research tree.
		/// </summary>
		[ORKEditorHelp("ID 2", "The sub attribute of the checked attack or defence attribute, " +
			"or the research item (index) of the checked research tree.", "")]
		public int id2 = 0;

		/// <summary>
		/// The type of the inventory content that is checked.
		/// </summary>
		[ORKEditorHelp("Item Type", "Select the type of the inventory content that is checked " +
			"(item, weapon, armor, currency, AI behaviour, AI ruleset or crafting recipe).", "")]
		public ItemDropType itemType = ItemDropType.Item;

		/// <summary>
		/// Creates a status requirement.
		/// </summary>
		public StatusRequirement()
		{
		}

		/// <summary>
		/// Checks the requirements on a combatant: all or one of them must be met. No
		/// requirements are always met.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="requirements">The requirements.</param>
		/// <param name="needed">All or one of the requirements must be met.</param>
		public static bool Check(Combatant combatant, StatusRequirement[] requirements, Needed needed)
		{
			if(requirements == null || requirements.Length == 0)
			{
				return true;
			}
			for(int i = 0; i < requirements.Length; i++)
			{
				bool met = requirements[i].Check(combatant);
				if(met && Needed.One == needed)
				{
					return true;
				}
				else if(!met && Needed.All == needed)
				{
					return false;
				}
			}
			return Needed.All == needed;
		}

		/// <summary>
		/// Checks the requirement on a combatant.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public bool Check(Combatant combatant)
		{
			if(combatant == null)
			{
				return false;
			}
			if(StatusNeeded.StatusValue == this.type)
			{
				return this.check.Check(combatant.Status[this.id].GetValue(), combatant, combatant);
			}
			else if(StatusNeeded.Level == this.type)
			{
				return this.check.Check(this.classLevel ? combatant.Class.Level : combatant.Status.Level,
					combatant, combatant);
			}
			else if(StatusNeeded.StatusEffect == this.type)
			{
				return combatant.Status.Effects.IsApplied(this.id) == this.isValid;
			}
			else if(StatusNeeded.Ability == this.type)
			{
				return combatant.Abilities.Has(this.id, 1) == this.isValid;
			}
			else if(StatusNeeded.Class == this.type)
			{
				return (combatant.Class.ID == this.id) == this.isValid;
			}
			else if(StatusNeeded.Death == this.type)
			{
				return combatant.Status.IsDead == this.isValid;
			}
			else if(StatusNeeded.Combatant == this.type)
			{
				return (combatant.ID == this.id) == this.isValid;
			}
			else if(StatusNeeded.CombatantType == this.type)
			{
				return (combatant.TypeID == this.id ||
					ORK.CombatantTypes.Get(combatant.TypeID).IsSubTypeOf(this.id)) == this.isValid;
			}
			else if(StatusNeeded.GroupLeader == this.type)
			{
				return (combatant.Group.Leader == combatant) == this.isValid;
			}
			else if(StatusNeeded.GroupSize == this.type)
			{
				return this.check.Check(combatant.Group.Size, combatant, combatant);
			}
			else if(StatusNeeded.AttackAttribute == this.type)
			{
				return this.check.Check(combatant.Status.GetAttackAttribute(this.id).GetValue(this.id2),
					combatant, combatant);
			}
			else if(StatusNeeded.DefenceAttribute == this.type)
			{
				return this.check.Check(combatant.Status.GetDefenceAttribute(this.id).GetValue(this.id2),
					combatant, combatant);
			}
			else if(StatusNeeded.Weapon == this.type || StatusNeeded.Armor == this.type ||
				StatusNeeded.WeaponItemType == this.type || StatusNeeded.ArmorItemType == this.type)
			{
				return this.IsEquipped(combatant) == this.isValid;
			}
			else if(StatusNeeded.Inventory == this.type)
			{
				ItemGain item = new ItemGain();
				item.type = this.itemType;
				item.id = this.id;
				return this.check.Check(combatant.Inventory.GetCount(item), combatant, combatant);
			}
			else if(StatusNeeded.StatusEffectType == this.type)
			{
				bool applied = false;
				for(int i = 0; i < ORK.StatusEffects.Count && !applied; i++)
				{
					applied = ORK.StatusEffects.Get(i).typeID == this.id &&
						combatant.Status.Effects.IsApplied(i);
				}
				return applied == this.isValid;
			}
			else if(StatusNeeded.InBattle == this.type)
			{
				return (combatant.Battle.InBattle && !combatant.Status.IsDead) == this.isValid;
			}
			else if(StatusNeeded.InAction == this.type)
			{
				return (CombatantActions.ActionStateType.InAction == combatant.Actions.ActionState) == this.isValid;
			}
			else if(StatusNeeded.IsCasting == this.type)
			{
				return combatant.Actions.IsCasting == this.isValid;
			}
			else if(StatusNeeded.IsChoosing == this.type)
			{
				return (CombatantActions.ActionStateType.Choosing == combatant.Actions.ActionState ||
					ORK.Battle.GetMenuUser() == combatant) == this.isValid;
			}
			else if(StatusNeeded.TurnState == this.type)
			{
				return combatant.Battle.InTurn == this.isValid;
			}
			else if(StatusNeeded.GridMoveRange == this.type)
			{
				return (combatant.Battle.InBattle && ORK.Battle.Grid != null &&
					combatant.Battle.GridMoveRange > 0) == this.isValid;
			}
			else if(StatusNeeded.ResearchTree == this.type || StatusNeeded.ResearchItem == this.type)
			{
				return this.IsResearched(combatant) == this.isValid;
			}
			else if(StatusNeeded.AIType == this.type || StatusNeeded.AIBehaviour == this.type ||
				StatusNeeded.AIRuleset == this.type)
			{
				return this.HasAI(combatant) == this.isValid;
			}
			else if(StatusNeeded.AIBehaviourSlotCount == this.type)
			{
				int count = 0;
				for(int i = 0; i < combatant.AI.AIBehaviourSlot.Length; i++)
				{
					if(combatant.AI.AIBehaviourSlot[i].Equipped)
					{
						count++;
					}
				}
				return this.check.Check(count, combatant, combatant);
			}
			else if(StatusNeeded.AIRulesetSlotCount == this.type)
			{
				int count = 0;
				for(int i = 0; i < combatant.AI.AIRulesetSlot.Length; i++)
				{
					if(combatant.AI.AIRulesetSlot[i].Equipped)
					{
						count++;
					}
				}
				return this.check.Check(count, combatant, combatant);
			}
			return false;
		}

		/// <summary>
		/// True if the combatant has the weapon, armor or a weapon or armor of the item type equipped.
		/// </summary>
		private bool IsEquipped(Combatant combatant)
		{
			EquipSet set = StatusNeeded.Weapon == this.type || StatusNeeded.WeaponItemType == this.type ?
				EquipSet.Weapon : EquipSet.Armor;
			bool byType = StatusNeeded.WeaponItemType == this.type || StatusNeeded.ArmorItemType == this.type;
			for(int i = 0; i < combatant.Equipment.Parts.Length; i++)
			{
				EquipPartSlot slot = combatant.Equipment.Parts[i];
				if(slot.Equipped && slot.Equipment.IsType(set) &&
					(byType ? (slot.Equipment.ItemTypeID == this.id ||
						ORK.ItemTypes.Get(slot.Equipment.ItemTypeID).IsSubTypeOf(this.id)) :
					slot.Equipment.ID == this.id))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True if the combatant researched an item of the research tree, or the research item of
		/// the tree (ID 2).
		/// </summary>
		private bool IsResearched(Combatant combatant)
		{
			ResearchTree tree = combatant.Research.Get(this.id);
			if(tree != null)
			{
				List<ResearchItem> items = tree.GetItems();
				for(int i = 0; i < items.Count; i++)
				{
					if((StatusNeeded.ResearchTree == this.type || i == this.id2) &&
						items[i].ResearchCount > 0)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// True if an AI behaviour or ruleset slot holds the AI behaviour, the AI ruleset, or an AI
		/// behaviour or ruleset of the AI type.
		/// </summary>
		private bool HasAI(Combatant combatant)
		{
			for(int i = 0; i < combatant.AI.AIBehaviourSlot.Length; i++)
			{
				MivoDor.AI.AIBehaviourSlot slot = combatant.AI.AIBehaviourSlot[i];
				if(slot.Equipped &&
					((StatusNeeded.AIBehaviour == this.type && slot.AIBehaviour.ID == this.id) ||
					(StatusNeeded.AIType == this.type && this.IsAIType(slot.AIBehaviour.Setting.typeID))))
				{
					return true;
				}
			}
			for(int i = 0; i < combatant.AI.AIRulesetSlot.Length; i++)
			{
				MivoDor.AI.AIRulesetSlot slot = combatant.AI.AIRulesetSlot[i];
				if(slot.Equipped &&
					((StatusNeeded.AIRuleset == this.type && slot.AIRuleset.ID == this.id) ||
					(StatusNeeded.AIType == this.type && this.IsAIType(slot.AIRuleset.Setting.typeID))))
				{
					return true;
				}
			}
			return false;
		}

		private bool IsAIType(int typeID)
		{
			return typeID == this.id || ORK.AITypes.Get(typeID).IsSubTypeOf(this.id);
		}

		/// <summary>
		/// Registers a listener to the combatant's changes the requirement depends on.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="listener">The listener.</param>
		public void RegisterStatusChanges(Combatant combatant, IStatusChanged listener)
		{
			if(StatusNeeded.StatusValue == this.type)
			{
				combatant.Status[this.id].ValueChanged += listener.StatusValueChanged;
			}
			else if(StatusNeeded.Level == this.type)
			{
				if(this.classLevel)
				{
					combatant.Class.LevelChanged += listener.ClassLevelChanged;
				}
				else
				{
					combatant.Status.LevelChanged += listener.LevelChanged;
				}
			}
			else if(StatusNeeded.StatusEffect == this.type || StatusNeeded.StatusEffectType == this.type)
			{
				combatant.Status.Effects.Changed += listener.StatusEffectChanged;
			}
			else if(StatusNeeded.Class == this.type)
			{
				combatant.Class.Changed += listener.ClassChanged;
			}
			else if(StatusNeeded.Death == this.type)
			{
				combatant.Status.DeathStateChanged += listener.CombatantDeathStateChanged;
			}
		}

		/// <summary>
		/// Unregisters a listener registered by <see cref="RegisterStatusChanges"/>.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="listener">The listener.</param>
		public void UnregisterStatusChanges(Combatant combatant, IStatusChanged listener)
		{
			if(StatusNeeded.StatusValue == this.type)
			{
				combatant.Status[this.id].ValueChanged -= listener.StatusValueChanged;
			}
			else if(StatusNeeded.Level == this.type)
			{
				if(this.classLevel)
				{
					combatant.Class.LevelChanged -= listener.ClassLevelChanged;
				}
				else
				{
					combatant.Status.LevelChanged -= listener.LevelChanged;
				}
			}
			else if(StatusNeeded.StatusEffect == this.type || StatusNeeded.StatusEffectType == this.type)
			{
				combatant.Status.Effects.Changed -= listener.StatusEffectChanged;
			}
			else if(StatusNeeded.Class == this.type)
			{
				combatant.Class.Changed -= listener.ClassChanged;
			}
			else if(StatusNeeded.Death == this.type)
			{
				combatant.Status.DeathStateChanged -= listener.CombatantDeathStateChanged;
			}
		}
	}
}
