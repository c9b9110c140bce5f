/*
 * Holds the bestiary settings for attack attribute values: which event reveals them, and what text
 * stands in for a value that hasn't been learned yet. The constructor is empty, so all defaults
 * come from the field initializers. The ORK editor attributes control how each field is labeled
 * and laid out.
 */
namespace MivoDor
{
	using System;
    using UnityEngine;

    /// <summary>
    /// Attack attribute settings for the bestiary.
    /// </summary>
	public class BestiaryAttackAttributeSettings : BaseData
    {
		/// <summary>
		/// Defaults to Attack. The defence attribute settings default to AttackedBy instead.
		/// </summary>
		[ORKEditorHelp("Learn On", "Select how attack attribute values are learned:\n"
		               + "- None: They aren't learned automatically.\n"
		               + "- Encounter: They are learned when encountering a combatant (all attributes).\n"
		               + "- Attack: They are learned when attacking a combatant with the different attributes (single attribute).\n"
		               + "- Attacked By: They are learned when a player group member is attacked by a combatant (all attributes).\n"
		               + "- Death: They are learned when the combatant has been killed (all attributes).", "")]
		public BestiaryLearnType learnOn = BestiaryLearnType.Attack;

        /// <summary>
        /// Has one entry per language, sized from ORK.Languages.Count when the instance is
        /// constructed. Every entry starts as "???".
        /// </summary>
        [ORKEditorHelp("Unknown Value", "The text used to display the value of an unknown attack attribute.\nNote that this text will only replace the value, not any other information of the attack attribute.", "")]
		[ORKEditorInfo(expandWidth=true, separator=true, labelText="Unknown Value Text")]
		[ORKEditorArray(ORKDataType.String)]
		public string[] unknownText = ArrayHelper.CreateArray(ORK.Languages.Count, "???");


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.BestiaryAttackAttributeSettings"/> class.
		/// </summary>
		public BestiaryAttackAttributeSettings()
		{
		}
    }
}
