/*
 * Represents one AI ruleset entry in the battle menu, bound to the slot chosen on the earlier
 * page; a null ruleset makes it the unequip entry. Accepting it equips the ruleset or empties the
 * slot. After that, the battle menu ends when CommandedBy is set, and is shown again otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

using MivoDor;
using MivoDor.AI;

namespace MivoDor.UI
{
	public class AIRulesetBMItem : BMItem
	{
		private AIRulesetShortcut ruleset;
		private int slotIndex = -1;
		
		public AIRulesetBMItem(int slotIndex, AIRulesetShortcut ruleset, ChoiceContent content) : base()
		{
			this.slotIndex = slotIndex;
			this.ruleset = ruleset;
			this.content = content;
		}
		
		public override void CreateDrag(Combatant owner)
		{
			// The portrait is filled in only once: when a ruleset exists, no portrait is set yet,
			// and the menu settings enable ruleset portraits.
			if (this.ruleset != null && this.content.portrait == null 
			    && owner.Battle.BattleMenu.Settings.showAIRulesetPortraits)
			{
				this.content.portrait = this.ruleset.GetPortrait(
					owner.Battle.BattleMenu.Settings.aiRulesetPortraitTypeID);
			}
		}
		
		public override bool ActiveCheck(Combatant owner)
		{
			bool before = this.content.Active;
			
			if (this.ruleset == null)
			{
				// The unequip entry is active only while its slot has something equipped.
				this.content.Active = owner.AI.AIRulesetSlot[this.slotIndex].Equipped;
			}
			else
			{
				this.content.Active = this.ruleset.CanUse(owner, false, true);
			}
			// Returns true only when the active state flipped, for example from inactive to
			// active.
			return (before != this.content.Active);
		}
		
		public override bool Accepted(Combatant owner)
		{
			if (owner.Battle.BattleMenu != null)
			{
				if (this.ruleset == null)
				{
					owner.AI.UnequipAIRulesetAccess(this.slotIndex, true, true);
				}
				else
				{
					owner.AI.EquipAIRulesetAccess(this.ruleset.ID, this.slotIndex, true, true, true);
				}
				if (owner.Battle.BattleMenu.CommandedBy != null)
				{
					owner.Battle.EndBattleMenu(true);
				}
				else
				{
					owner.Battle.BattleMenu.Show(true);
				}				
				return true;
			}
			return false;
		}
	}
}
