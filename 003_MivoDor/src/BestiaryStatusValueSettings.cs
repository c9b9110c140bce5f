/*
 * Holds the bestiary settings for status values: the event that reveals them, whether value bars
 * are hidden while a value is unknown, and the per-language text shown instead of an unknown
 * value. Defaults come from the field initializers, since the constructor is empty.
 */
namespace MivoDor
{
    using System;
    using UnityEngine;

	/// <summary>
	/// Status value settings for the bestiary.
	/// </summary>
	public class BestiaryStatusValueSettings : BaseData
    {
		/// <summary>
		/// Defaults to Encounter.
		/// </summary>
		[ORKEditorHelp("Learn On", "Select how status values are learned:\n"
					   + "- None: They aren't learned automatically.\n"
					   + "- Encounter: They are learned when encountering a combatant.\n"
		               + "- Attack: They are learned when attacking a combatant.\n"
		               + "- Attacked By: They are learned when a player group member is attacked by a combatant.\n"
		               + "- Death: They are learned when the combatant has been killed.\n"
		               + "All status values are learned at the same time.", "")]
		public BestiaryLearnType learnOn = BestiaryLearnType.Encounter;

		/// <summary>
		/// False by default, so unknown status values still show bars unless this is enabled.
		/// </summary>
		[ORKEditorHelp("No Value Bars", "Unknown status values wont display value bars.\nIf disabled, the value bars will also be displayed for unknown status values.", "")]
		[ORKEditorInfo(separator=true)]
		public bool noValueBars = false;
		
        /// <summary>
        /// Has the same per-language layout as the other bestiary settings: the length comes from
        /// ORK.Languages.Count at construction, and each entry is filled with "???".
        /// </summary>
        [ORKEditorHelp("Unknown Value Text", "The text used to display the value of an unknown status value.\nNote that this text will only replace the value, not any other information of the status value.", "")]
		[ORKEditorInfo(expandWidth=true, separator=true, labelText="Unknown Value Text")]
		[ORKEditorArray(ORKDataType.String)]
		public string[] unknownText = ArrayHelper.CreateArray(ORK.Languages.Count, "???");


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.BestiaryStatusValueSettings"/> class.
		/// </summary>
		public BestiaryStatusValueSettings()
		{
		}
    }
}
