using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using MivoDor.Behaviours;
using MivoDor.AI;
using MivoDor.Formulas;

namespace MivoDor
{
	/// <summary>
	/// Switch equipment.
	/// </summary>
	public class SwitchEquipment : BaseData
	{
		[
			ORKEditorHelp("Equipment Part", "Select the 1st equipment part that will be used.", ""),
			ORKEditorInfo(ORKDataType.EquipmentParts)
		]
		public int partID = 0;
		[
			ORKEditorHelp("Equipment Part 2", "Select the 2nd equipment part that will be used.", ""),
			ORKEditorInfo(ORKDataType.EquipmentParts)
		]
		public int partID2 = 0;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.SwitchEquipment"/> class.
		/// </summary>
		public SwitchEquipment()
		{
		}

		/// <summary>
		/// Unequip the specified combatant.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void Unequip(Combatant combatant)
		{
			// Both parts are cleared before the swap; Equip expects them empty.
			combatant.Equipment.UnequipAccess(this.partID, combatant, true, false);
			combatant.Equipment.UnequipAccess(this.partID2, combatant, true, false);
		}
		/// <summary>
		/// Equip the specified combatant, equip shortcuts and equip2 shortcuts.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="equip">Equip.</param>
		/// <param name="equip2">Equip2.</param>
		public void Equip(Combatant combatant, EquipShortcut equip, EquipShortcut equip2)
		{
			// The swap is crosswise: equip2 goes to the first part and equip to the second, so the
			// shortcuts must be read from their parts before Unequip.
			if (equip2 != null)
			{
				combatant.Equipment.EquipAccess(this.partID, equip2, combatant, combatant, true);
			}
			if (equip != null)
			{
				combatant.Equipment.EquipAccess(this.partID2, equip, combatant, combatant, true);
			}
		}
	}
}
