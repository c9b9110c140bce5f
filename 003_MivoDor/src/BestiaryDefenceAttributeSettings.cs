/*
 * Holds the bestiary settings for defence attribute values: which event reveals them, and the
 * per-language text that replaces an unknown value. Defaults come from the field initializers,
 * because the constructor body is empty.
 */
namespace MivoDor
{
    using System;
    using UnityEngine;

	/// <summary>
	/// Defence attribute settings for the bestiary.
	/// </summary>
	public class BestiaryDefenceAttributeSettings : BaseData
    {
		/// <summary>
		/// Defaults to AttackedBy. It is the only one of these bestiary settings with that default.
		/// </summary>
		[ORKEditorHelp("Learn On", "Select how defence attribute values are learned:\n"
		               + "- None: They aren't learned automatically.\n"
		               + "- Encounter: They are learned when encountering a combatant (all attributes).\n"
		               + "- Attack: They are learned when attacking a combatant (all attributes).\n"
		               + "- Attacked By: They are learned when a player group member is attacked by a combatant with the different attributes (single attribute).\n"
		               + "- Death: They are learned when the combatant has been killed (all attributes).", "")]
		public BestiaryLearnType learnOn = BestiaryLearnType.AttackedBy;

        /// <summary>
        /// Sized to the language count read when the object is created. Each slot holds "???" until
        /// it is edited.
        /// </summary>
        [ORKEditorHelp("Unknown Value", "The text used to display the value of an unknown defence attribute.\nNote that this text will only replace the value, not any other information of the defence attribute.", "")]
		[ORKEditorInfo(expandWidth=true, separator=true, labelText="Unknown Value Text")]
		[ORKEditorArray(ORKDataType.String)]
		public string[] unknownText = ArrayHelper.CreateArray(ORK.Languages.Count, "???");


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.BestiaryDefenceAttributeSettings"/> class.
		/// </summary>
		public BestiaryDefenceAttributeSettings()
		{
		}
    }
}
