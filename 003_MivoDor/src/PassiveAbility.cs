namespace MivoDor
{
	/// <summary>
	/// Passive ability information class.
	/// </summary>
	public class PassiveAbility : BaseData
	{
		#region Fields

		/// <summary>
		/// Equipment parts that the character can equip in addition to his allowed parts.
		/// </summary>
		[ORKEditorHelp("Equipment Part", "Select the equipment part that will be added.", "")]
		[ORKEditorArray(false, "Add Equipment Part", "Adds an additional equipment part to the combatant.",
			"", "Remove", "Removes the equipment part.", "",
			isHorizontal = true)]
		public int[] addEquipmentPart = new int[0];
		
		/// <summary>
		/// Blocked equipment parts.
		/// The character can not equip any item for this part while he owns this ability.
		/// </summary>
		[ORKEditorHelp("Blocked Part", "Select the equipment part that will be blocked.", "")]
		[ORKEditorArray(false, "Add Blocked Part", "Adds a blocked equipment part to the combatant.",
			"", "Remove", "Removes the blocked equipment part.", "",
			isHorizontal = true)]
		public int[] blockedEquipmentPart = new int[0];
		
		/// <summary>
		/// Bonus settings.
		/// </summary>
		public BonusSettings bonus = new BonusSettings();
		
		/// <summary>
		/// Automatic effect settings.
		/// </summary>
		[ORKEditorHelp("Use Ability Variables", "Variable conditions of the status effect changes will" +
			" use ability variables instead of global variables." +
			"\nUsing object variables of the combatant will still use the object variables, regardless of this setting.", "")]
		[ORKEditorInfo("Status Effect Settings", "A passive ability can grant auto status effects and status effect immunity to a combatant who learned it.", "")]
		public bool effectUseAbilityVariables = false;
		/// <summary>
		/// These effects are granted while the combatant has this passive ability.
		/// </summary>
		[ORKEditorInfo(separator = true, endFoldout = true)]
		public AutoEffects autoEffects = new AutoEffects();
		
		#endregion
		
		/// <summary>
		/// Adds this ability's contribution to a status preview. Both bonuses are written into the
		/// same info, so the caller accumulates the results of several abilities.
		/// </summary>
		public void GetBonus(ref StatusPreviewInformation info)
		{
			this.bonus.GetBonus(ref info);
			// Auto status effects can also change the preview, so they are included after the
			// plain stat bonuses.
			this.autoEffects.GetBonus(ref info);
		}
	}
}
