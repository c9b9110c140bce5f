namespace MivoDor
{
	/// <summary>
	/// An equipment part.<br />
	/// An additional part of combatants, that weapons and armors can occupy.
	/// </summary>
	public class EquipmentPart : BaseLanguageData
	{
		/// If true, this equipment part will be hidden from the player.
		[ORKEditorHelpAttribute("Hidden", "This equipment part is hidden from the player.\nIt wont be displayed in any listing (e.g. in menus), only if printed directly using text codes.", "")]
		[ORKEditorInfoAttribute("Base Settings", "The base settings of the equipment part.", "")]
		public bool hidden = false;

		/// If false, all settings using this equipment part will block unequipping.
		[ORKEditorHelpAttribute("Allow Unequip", "Weapons or armors equipped on this equipment part can be unequipped.\nIf disabled, you can only change the equipment but not unequip it (i.e. the equipment part can't be empty once it was equipped with something).\nThe equipment part can only become empty when changing a multi-part equipment or blocking-part equipment.", "")]
		public bool allowUnequip = true;

		/// If true, equipment equipped on this part will contribute (bonuses, status effects, etc.)
		[ORKEditorHelpAttribute("Contribute", "Weapons or armors equipped on this equipment part will contribute to the combatant's status.\nI.e. bonuses, status effects or equipment abilities will be available to the wearer.\nDisable this setting to e.g. create a 2nd set of equipment that can be swapped using the event system.", "")]
		[ORKEditorInfoAttribute(endFoldout = true)]
		public bool contribute = true;

		/// <summary>
		/// Creates a new equipment part.
		/// </summary>
		public EquipmentPart()
			: base()
		{ }
		/// <summary>
		/// Creates a new equipment part with the specified name.
		/// </summary>
		/// <param name="name">The name of the new equipment part.</param>
		public EquipmentPart(string name)
			: base(name)
		{ }
		
		/// <summary>
		/// Gets the icon key text code.
		/// </summary>
		/// <returns>The icon key text code.</returns>
		public override string GetIconTextCode()
		{
			// The code ends with '#' so the text parser can tell where the ID ends; for example,
			// with ID 3 the result is the prefix, then 3#.
			return TextCode.EquipmentPartIcon + realID + "#";
		}
	}
}
