namespace MivoDor.AI
{
	/// <summary>
	/// The setting of an AI behaviour slot: equips or unequips an AI behaviour and blocks or unblocks the slot.
	/// Used to add slots to a combatant and to change a combatant's slots.
	/// </summary>
	public class AIBehaviourSlotSetting : BaseData
	{
		[ORKEditorHelp("Equip AI Behaviour", "An AI behaviour will be equipped on the slot.\n" +
			"If disabled, the slot's AI behaviour will be unequipped.", "")]
		public bool equip = false;

		[ORKEditorHelp("AI Behaviour", "Select the AI behaviour that will be equipped.", "")]
		[ORKEditorInfo(ORKDataType.AIBehaviours)]
		[ORKEditorLayout("equip", true, endCheckGroup = true)]
		public int aiBehaviourID = 0;

		[ORKEditorHelp("Blocked", "The slot is blocked, i.e. its AI behaviour can't be changed by the player.", "")]
		public bool blocked = false;


		/// <summary>
		/// Creates an AI behaviour slot setting.
		/// </summary>
		public AIBehaviourSlotSetting()
		{
		}

		/// <summary>
		/// Uses the setting on a slot of a combatant.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="index">The slot index, -1 uses the first free slot (equipping) or the first equipped slot (unequipping).</param>
		/// <param name="useInventory">The AI behaviour is taken from (and an unequipped one put back into) the inventory.</param>
		public void Use(Combatant combatant, int index, bool useInventory)
		{
			AIBehaviourSlot[] slots = combatant.AI.AIBehaviourSlot;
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
					combatant.AI.EquipAIBehaviourAccess(this.aiBehaviourID, index, useInventory, useInventory, true);
				}
				else if(slots[index].Equipped)
				{
					combatant.AI.UnequipAIBehaviourAccess(index, useInventory, true);
				}
				slots[index].Blocked = this.blocked;
			}
		}

		/// <summary>
		/// Gets the info text shown in the node editor.
		/// </summary>
		public string GetInfoText()
		{
			return (this.equip ? "Equip " + ORK.AIBehaviours.GetName(this.aiBehaviourID) : "Unequip") +
				(this.blocked ? " (Blocked)" : "");
		}
	}
}
