namespace MivoDor.AI
{
	/// <summary>
	/// The setting of an AI ruleset slot: equips or unequips an AI ruleset and blocks or unblocks the slot.
	/// Used to add slots to a combatant and to change a combatant's slots.
	/// </summary>
	public class AIRulesetSlotSetting : BaseData
	{
		[ORKEditorHelp("Equip AI Ruleset", "An AI ruleset will be equipped on the slot.\n" +
			"If disabled, the slot's AI ruleset will be unequipped.", "")]
		public bool equip = false;

		[ORKEditorHelp("AI Ruleset", "Select the AI ruleset that will be equipped.", "")]
		[ORKEditorInfo(ORKDataType.AIRulesets)]
		[ORKEditorLayout("equip", true, endCheckGroup = true)]
		public int aiRulesetID = 0;

		[ORKEditorHelp("Blocked", "The slot is blocked, i.e. its AI ruleset can't be changed by the player.", "")]
		public bool blocked = false;


		/// <summary>
		/// Creates an AI ruleset slot setting.
		/// </summary>
		public AIRulesetSlotSetting()
		{
		}

		/// <summary>
		/// Uses the setting on a slot of a combatant.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="index">The slot index, -1 uses the first free slot (equipping) or the first equipped slot (unequipping).</param>
		/// <param name="useInventory">The AI ruleset is taken from (and an unequipped one put back into) the inventory.</param>
		public void Use(Combatant combatant, int index, bool useInventory)
		{
			AIRulesetSlot[] slots = combatant.AI.AIRulesetSlot;
			if(index < 0)
			{
				for(int i = 0; i < slots.Length; i++)
				{
					if(slots[i].Equipped != this.equip)
					{
						index = i;
						break;
					}
				}
			}
			if(index >= 0 && index < slots.Length)
			{
				slots[index].Blocked = false;
				if(this.equip)
				{
					combatant.AI.EquipAIRulesetAccess(this.aiRulesetID, index, useInventory, useInventory, true);
				}
				else if(slots[index].Equipped)
				{
					combatant.AI.UnequipAIRulesetAccess(index, useInventory, true);
				}
				slots[index].Blocked = this.blocked;
			}
		}

		/// <summary>
		/// Gets the info text shown in the node editor.
		/// </summary>
		public string GetInfoText()
		{
			return (this.equip ? "Equip " + ORK.AIRulesets.GetName(this.aiRulesetID) : "Unequip") +
				(this.blocked ? " (Blocked)" : "");
		}
	}
}
