using System.Collections.Generic;

namespace MivoDor.UI
{
	/// <summary>
	/// A battle menu entry equipping a weapon or armor (or unequipping a part).
	/// </summary>
	public class EquipmentBMItem : BMItem
	{
		private int partIndex = -1;

		private EquipShortcut equip;

		/// <summary>
		/// Creates an equipment entry.
		/// </summary>
		/// <param name="partIndex">The equipment part, -1 uses any fitting part.</param>
		/// <param name="equip">The equipment, <c>null</c> unequips the part.</param>
		/// <param name="content">The button content.</param>
		public EquipmentBMItem(int partIndex, EquipShortcut equip, ChoiceContent content)
		{
			this.partIndex = partIndex;
			this.equip = equip;
			this.content = content;
		}

		/// <summary>
		/// The entry is active when the equipment can be equipped.
		/// </summary>
		/// <returns><c>true</c> if the active state changed.</returns>
		/// <param name="owner">The combatant.</param>
		public override bool ActiveCheck(Combatant owner)
		{
			bool active = this.content.Active;
			this.content.Active = this.equip == null || this.equip.CanUse(owner, true, true);
			return active != this.content.Active;
		}

		/// <summary>
		/// Equips the equipment (or unequips the part) and shows the battle menu again.
		/// </summary>
		/// <returns><c>true</c> if the equipment changed.</returns>
		/// <param name="owner">The combatant.</param>
		public override bool Accepted(Combatant owner)
		{
			bool changed = false;
			if(this.equip == null)
			{
				if(this.partIndex >= 0)
				{
					owner.Equipment.UnequipAccess(this.partIndex, owner, true, false);
					changed = true;
				}
			}
			else if(this.equip.CanUse(owner, true, true))
			{
				owner.Equipment.EquipAccess(this.partIndex, this.equip, owner, owner, true);
				changed = true;
			}
			if(changed && owner.Battle.BattleMenu != null)
			{
				owner.Battle.BattleMenu.Show(true);
			}
			return changed;
		}
	}
}
