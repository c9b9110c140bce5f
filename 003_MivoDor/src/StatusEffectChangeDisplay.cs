/*
 * Builds a text listing status effect changes. GetValueText starts from the current language's
 * info text and appends one formatted entry per status effect ID, joined by newlines or by a
 * custom separator.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;

namespace MivoDor
{
	[ORKEditorInfo]
	public class StatusEffectChangeDisplay : BaseData
	{
		[ORKEditorHelp("Show No Change", "Show the status effect change text even if no status effect is changed.\n" +
			"If disabled, the status effect change text will only be displayed if at least 1 status effect is changed.", "")]
		public bool showNoChange = false;
		[ORKEditorHelp("Info Text", "The text displayed above the status effect change list.", "")]
		[ORKEditorInfo("Info Text", "The text displayed above the status effect change list.", "", endFoldout = true, isTextArea = true)]
		[ORKEditorArray(ORKDataType.TextField)]
		public string[] infoText = ArrayHelper.CreateArray(ORK.Languages.Count, "");
		[ORKEditorHelp("Line Separation", "Each status effect change will be in its own line.\n" +
			"If disabled, a separation text will be used.", "")]
		[ORKEditorInfo(separator = true)]
		public bool lineSeparation = true;
		[ORKEditorHelp("Separation", "The text used to separate status effect changes.", "")]
		[ORKEditorLayout("lineSeparation", false, endCheckGroup = true)]
		public string separation = " ";
		[ORKEditorHelp("Status Effect Change", "The text used to display status effect changes.", "")]
		[ORKEditorInfo("Status Effect Change Text", "The text used to display status effect changes.", "", endFoldout = true,
			isTextArea = true, label = new string[] { "%n = status effect name, %d = status effect description, %i = status effect icon" })]
		[ORKEditorArray(ORKDataType.TextField)]
		public string[] effectText = ArrayHelper.CreateArray(ORK.Languages.Count, "%n");

		public StatusEffectChangeDisplay()
		{
		}

		public string GetValueText(List<int> statusEffect)
		{
			// A null list always yields an empty string. An empty list yields just the info text
			// when showNoChange is set.
			if (statusEffect != null && (statusEffect.Count > 0 || this.showNoChange))
			{
				StringBuilder text = new StringBuilder(this.infoText[ORK.Game.Language]);
				for (int i = 0; i < statusEffect.Count; i++)
				{
					// No separator is added before the first entry when the info text is empty.
					// For example, info text 'Effects:', effect text '%n', IDs [3, 5] and line
					// separation give 'Effects:' followed by the names of effects 3 and 5, each on
					// its own line.
					if (text.Length > 0)
					{
						text.Append(this.lineSeparation ? "\n" : this.separation);
					}
					// %i becomes an icon text code made of TextCode.StatusEffectIcon, the ID and a
					// closing '#'.
					text.Append(this.effectText[ORK.Game.Language].Replace("%n", ORK.StatusEffects.GetName(statusEffect[i])).
						Replace("%d", ORK.StatusEffects.GetDescription(statusEffect[i])).
						Replace("%i", TextCode.StatusEffectIcon + statusEffect[i] + "#"));
				}
				return text.ToString();
			}
			return "";
		}
	}
}
