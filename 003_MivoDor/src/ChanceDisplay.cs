/*
 * Turns a chance value into display text for the current language. GetValueText clamps the value
 * to the optional minimum and maximum and fills the placeholders of the info text. It returns an
 * empty string when the chance is not used and showNoChance is off.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MivoDor
{
	[ORKEditorInfo]
	public class ChanceDisplay : BaseData
	{
		[ORKEditorHelp("Show No Chance", "Show the chance text even if no chance is used (e.g. displaying 100 % hit chance).\n"+
			"If disabled, the chance text will only be displayed if the chance is actually used (e.g. hit chance, critical chance).", "")]
		public bool showNoChance = false;
		[ORKEditorHelp("Use Min Chance", "Limit the displayed chance to a minimum value (e.g. 0 %).", "")]
		[ORKEditorInfo(separator = true)]
		public bool useMinChance = false;
		[ORKEditorHelp("Minimum Chance", "The minimum chance value that will be displayed.", "")]
		[ORKEditorLayout("useMinChance", true, endCheckGroup = true)]
		[ORKEditorInfo(indent = true)]
		public float minChance = 0;
		[ORKEditorHelp("Use Max Chance", "Limit the displayed chance to a maximum value (e.g. 100 %).", "")]
		[ORKEditorInfo(separator = true)]
		public bool useMaxChance = false;
		[ORKEditorHelp("Maximum Chance", "The maximum chance value that will be displayed.", "")]
		[ORKEditorLimit("minChance", false)]
		[ORKEditorLayout("useMaxChance", true, endCheckGroup = true)]
		[ORKEditorInfo(indent = true)]
		public float maxChance = 100;
		[ORKEditorHelp("Info Text", "The text displayed for the chance.", "")]
		[ORKEditorInfo(separator = true, isTextArea = true,
			label = new string[]{"% = chance (0), %1 = chance (0.0), %2 = chance (0.00)"})]
		[ORKEditorArray(ORKDataType.TextField)]
		public string[] infoText = ArrayHelper.CreateArray(ORK.Languages.Count, "");
		
		public ChanceDisplay()
		{
		}
		
		public ChanceDisplay(string text)
		{
			// Every language slot gets the same text.
			this.infoText = ArrayHelper.CreateArray(ORK.Languages.Count, text);
		}
		
		public string GetValueText(bool hasChance, float chance)
		{
			// With neither flag set, the result is empty whatever the value.
			if (hasChance || this.showNoChance)
			{
				if (this.useMinChance &&
					chance < this.minChance)
				{
					chance = this.minChance;
				}
				if (this.useMaxChance &&
					chance > this.maxChance)
				{
					chance = this.maxChance;
				}
				// %2 and %1 are replaced before the bare %, because replacing % first would eat
				// the % inside them. For example, 150 with a maximum of 100 gives '100.00',
				// '100.0' and '100'. Any other % left in the text also becomes the whole-number
				// value. ORK.Game.Language must be a valid index into infoText.
				return this.infoText[ORK.Game.Language].Replace("%2", chance.ToString("0.00")).
					Replace("%1", chance.ToString("0.0")).Replace("%", chance.ToString("0"));
			}
			return "";
		}
	}
}
