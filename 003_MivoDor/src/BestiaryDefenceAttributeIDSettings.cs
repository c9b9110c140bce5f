/*
 * Holds the bestiary settings for a combatant's defence attribute IDs: the event that reveals
 * them, and the per-language text shown in place of a name that isn't known yet. The constructor
 * does nothing, so the defaults below come only from field initializers.
 */
namespace MivoDor
{
    using System;
    using UnityEngine;

	/// <summary>
	/// Defence attribute settings for the bestiary.
	/// </summary>
	public class BestiaryDefenceAttributeIDSettings : BaseData
    {
		/// <summary>
		/// Defaults to Encounter, so IDs are revealed earlier than the attack attribute values,
		/// which default to Attack.
		/// </summary>
		[ORKEditorHelp("Learn On", "Select how defence attribute IDs are learned:\n"
		               + "- None: They aren't learned automatically.\n"
		               + "- Encounter: They are learned when encountering a combatant.\n"
		               + "- Attack: They are learned when attacking a combatant.\n"
		               + "- Attacked By: They are learned when a player group member is attacked by a combatant.\n"
		               + "- Death: They are learned when the combatant has been killed.\n"
		               + "All defence attribute IDs are learned at the same time.", "")]
		public BestiaryLearnType learnOn = BestiaryLearnType.Encounter;
		
        /// <summary>
        /// The array length is fixed by ORK.Languages.Count at construction, and each language
        /// starts with "???".
        /// </summary>
        [ORKEditorHelp("Unknown Attribute ID", "The text used to display the unknown defence attribute ID of a combatant.\nNote that this text will only replace the name of the defence attribute, other information (e.g. icons) will be ignored when displayed.", "")]
		[ORKEditorInfo(expandWidth=true, separator=true, labelText="Unknown Attribute ID Text")]
		[ORKEditorArray(ORKDataType.String)]
		public string[] unknownText = ArrayHelper.CreateArray(ORK.Languages.Count, "???");


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.BestiaryDefenceAttributeIDSettings"/> class.
		/// </summary>
		public BestiaryDefenceAttributeIDSettings()
		{
		}
    }
}
