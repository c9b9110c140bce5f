namespace MivoDor
{
	/// <summary>
	/// Changes the class of a combatant (used by abilities and items).
	/// </summary>
	public class ClassChange : BaseData
	{
		/// <summary>
		/// The new class.
		/// </summary>
		[ORKEditorHelp("Class", "Select the class the combatant will change to.", "")]
		[ORKEditorInfo(ORKDataType.Classes)]
		public int classID = 0;

		/// <summary>
		/// Unequip all equipment.
		/// </summary>
		[ORKEditorHelp("Unequip All", "All equipment of the combatant will be unequipped.", "")]
		public bool unequipAll = false;

		/// <summary>
		/// Forget the abilities of the old class.
		/// </summary>
		[ORKEditorHelp("Forget Old Abilities", "The abilities learned from the old class will be forgotten.", "")]
		public bool forgetAbilities = true;

		/// <summary>
		/// Learn the abilities of the new class.
		/// </summary>
		[ORKEditorHelp("Learn Abilities", "The abilities of the new class will be learned up to the current levels.", "")]
		public bool learnAbilities = true;

		/// <summary>
		/// Reset the class level.
		/// </summary>
		[ORKEditorHelp("Reset Class Level", "The class level of the new class starts at the start class level.", "")]
		public bool resetClassLevel = false;

		/// <summary>
		/// Remove the status bonus of the old class.
		/// </summary>
		[ORKEditorHelp("Remove Old Bonus", "The status value bonus of the old class will be removed.", "")]
		public bool removeOldBonus = true;

		/// <summary>
		/// Add the status bonus of the new class.
		/// </summary>
		[ORKEditorHelp("Status Bonus", "The status value bonus of the new class will be added.", "")]
		public bool statusBonus = true;

		/// <summary>
		/// Reset the attack attributes to the start values.
		/// </summary>
		[ORKEditorHelp("Reset Attack Attributes", "The attack attributes are reset to the start values of the new class.", "")]
		public bool resetAtkAttrStart = false;

		/// <summary>
		/// Reset the defence attributes to the start values.
		/// </summary>
		[ORKEditorHelp("Reset Defence Attributes", "The defence attributes are reset to the start values of the new class.", "")]
		public bool resetDefAttrStart = false;

		/// <summary>
		/// Creates the class change settings.
		/// </summary>
		public ClassChange()
		{
		}

		/// <summary>
		/// Changes the class of the combatant.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void Change(Combatant combatant)
		{
			combatant.Class.Change(this.classID, this.unequipAll, this.forgetAbilities, this.learnAbilities,
				this.resetClassLevel, this.removeOldBonus, this.statusBonus,
				this.resetAtkAttrStart, this.resetDefAttrStart);
		}
	}
}
