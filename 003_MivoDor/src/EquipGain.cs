using System;

namespace MivoDor
{
	/// <summary>
	/// Equipment reward.
	/// </summary>
	public class EquipGain : BaseData
	{
		#region Variables
		//-------------------------
		
		[ORKEditorHelp("Type", "Select the type of equipment:\n" +
					"- None: Unequipped.\n" +
					"- Weapon: A weapon.\n" +
					"- Armor: An armor.","")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public EquipSet type = EquipSet.None;

		/// <summary>
		/// Only meaningful when type is not None; the ID refers to the weapon or armor list chosen
		/// by type.
		/// </summary>
		[ORKEditorHelp("Equipment", "Select the equipment.", "")]
		[ORKEditorInfo(isPopup = true, itemFieldName = "type")]
		[ORKEditorLayout("type", EquipSet.None, elseCheckGroup = true)]
		public int equipID = 0;
		
		/// <summary>
		/// Minimum is 1; values above the equipment's maximum level are clamped to it when used.
		/// </summary>
		[ORKEditorHelp("Level", "Select the level of the equipment.\nIf the level exceeds the maximum level of " +
						"the equipment, the maximum level is used.", "")]
		[ORKEditorLimit(1, false)]
		[ORKEditorLayout(endCheckGroup = true)]
		public int level = 1;
		
		//-------------------------
		#endregion
		
		#region Methods
		//-------------------------
		
		public EquipGain()
		{
		}
		
		/// <summary>
		/// Determines whether no equipment is set.
		/// </summary>
		/// <returns><c>true</c> if this instance is none; otherwise, <c>false</c>.</returns>
		public bool IsNone()
		{
			return this.type == EquipSet.None;
		}
		
		/// <summary>
		/// Determines whether this instance is weapon.
		/// </summary>
		/// <returns><c>true</c> if this instance is weapon; otherwise, <c>false</c>.</returns>
		public bool IsWeapon()
		{
			return this.type == EquipSet.Weapon;
		}
		
		/// <summary>
		/// Determines whether this instance is armor.
		/// </summary>
		/// <returns><c>true</c> if this instance is armor; otherwise, <c>false</c>.</returns>
		public bool IsArmor()
		{
			return this.type == EquipSet.Armor;
		}
		
		//-------------------------
		#endregion
	}
}
