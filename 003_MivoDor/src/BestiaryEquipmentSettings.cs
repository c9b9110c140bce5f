/*
 * Holds the bestiary settings for the weapons and armors a combatant has equipped: the event that
 * reveals them, and the per-language text that replaces an unknown equipment name. The empty
 * constructor leaves everything to the field initializers.
 */
namespace MivoDor
{
    using System;
    using UnityEngine;

	/// <summary>
	/// Equipment settings for the bestiary.
	/// </summary>
	public class BestiaryEquipmentSettings : BaseData
    {
		/// <summary>
		/// Defaults to Encounter, the same default as defence attribute IDs and status values.
		/// </summary>
		[ORKEditorHelp("Learn On", "Select how equipped weapons and armors are learned:\n"
		               + "- None: They aren't learned automatically.\n"
		               + "- Encounter: They are learned when encountering a combatant.\n"
		               + "- Attack: They are learned when attacking a combatant.\n"
		               + "- Attacked By: They are learned when a player group member is attacked by a combatant.\n"
		               + "- Death: They are learned when the combatant has been killed.\n"
		               + "All equipment is learned at the same time.", "")]
		public BestiaryLearnType learnOn = BestiaryLearnType.Encounter;
		
        /// <summary>
        /// One "???" entry for each language counted by ORK.Languages.Count when this instance is
        /// constructed.
        /// </summary>
        [ORKEditorHelp("Unknown Equipment", "The text used to display the unknown equipment of a combatant.\nNote that this text will only replace the name of the equipment, other information (e.g. icons) will be ignored when displayed.", "")]
		[ORKEditorInfo(expandWidth=true, separator=true, labelText="Unknown Equipment Text")]
		[ORKEditorArray(ORKDataType.String)]
		public string[] unknownText = ArrayHelper.CreateArray(ORK.Languages.Count, "???");


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.BestiaryEquipmentSettings"/> class.
		/// </summary>
		public BestiaryEquipmentSettings()
		{
		}
    }
}
