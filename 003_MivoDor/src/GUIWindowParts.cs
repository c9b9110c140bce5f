/*
 * Holds editor-configurable GUI settings for header texts, choice positions and shortcut cell
 * positions, and turns status value changes into display text. The first three classes only hold
 * field values with editor attributes and contain no logic. StatusValueBonusDisplay walks every
 * status value index of a StatusPreviewInformation, looks up the matching StatusValueSetting, and
 * fills the negative, positive or no-change template for the current language. GetValueText uses
 * the raw change amount, while GetPercentText uses the total modifier minus one, shown as a
 * percentage.
 */
using UnityEngine;
using System.Text;

namespace MivoDor
{
	/// <summary>
	/// Header settings: padding, line spacing and text format of header texts.
	/// </summary>
	public class HeaderSettings : BaseData
	{
		[ORKEditorHelp("Padding", "The padding of the header texts - left (x), top (y), right (z) and bottom (w).", "")] 
		public Vector4 padding = new Vector4(10, 10, 10, 10);
		
		[ORKEditorHelp("Is One Line", "Choices are forced to display only one line of text.", "")] 
		public bool oneline = false;
		
		[ORKEditorHelp("Line Spacing", "The space between text lines.", "")] 
		public float lineSpacing = 10;
		
		
		/// <summary>
		/// Default starting format; it is replaced per header when configured in the editor.
		/// </summary>
		[ORKEditorInfo("Header Text Format", "Define the appearance of the header's text, e.g. color, shadow, font size.", "", endFoldout=true)]
		public TextFormatSetting textFormat = TextFormatSetting.Default;
	}
	
	/// <summary>
	/// GUI Box setting class for choices.
	/// </summary>
	public class ChoicePositionSetting : BaseData
	{
		[ORKEditorHelp("Position", "Define the position of this choice.\n"+
		               "The position is defined relative to the text displayed in the GUI box, i.e. X=0, Y=0 is located in the upper left corner of the new line after the text.", "")] 
		public Vector2 position = Vector2.zero;
		
		[ORKEditorHelp("Choice Anchor", "Select the anchor of the choice.", "")] 
		public TextAnchor anchor = TextAnchor.MiddleCenter;
		
		
		[ORKEditorHelp("Set Size", "Set the size of the choice.", "")] 
		public bool setSize = false;
		
		/// <summary>
		/// Only meaningful when setSize is true; the layout attribute ties its editor display to
		/// that flag.
		/// </summary>
		[ORKEditorHelp("Size", "Define the width (X) and height (Y) of the choice.", "")] 
		[ORKEditorLayout("setSize", true, endCheckGroup=true)]
		public Vector2 size = new Vector2(50,50);
	}
	
	/// <summary>
	/// Position setting class for shortcut cells.
	/// </summary>
	public class ShortcutPositionSetting : BaseData
	{
		[ORKEditorHelp("Position", "Define the position of this cell.\n"+
		               "The position is defined with in the HUD element's bounds, i.e. X=0, Y=0 is located in the upper left corner of the bounds.", "")] 
		public Vector2 position = Vector2.zero;
		
		[ORKEditorHelp("Cell Anchor", "Select the anchor of the cell.", "")] 
		public TextAnchor anchor = TextAnchor.MiddleCenter;
		
		
		[ORKEditorHelp("Set Size", "Set the size of the cell.", "")] 
		public bool setSize = false;
		
		/// <summary>
		/// Only meaningful when setSize is true; otherwise the cell's size is not taken from here.
		/// </summary>
		[ORKEditorHelp("Size", "Define the width (X) and height (Y) of the cell.", "")] 
		[ORKEditorLayout("setSize", true, endCheckGroup=true)]
		public Vector2 size = new Vector2(50,50);
		
		
		[ORKEditorHelp("Set Slot Index", "Set the shortcut index this cell will display.\n"+
		               "If disabled, the start index + cell index will be used (e.g. start index 1 and cell index 3 will display shortcut slot 4).", "")] 
		public bool setSlotIndex = false;
		
		/// <summary>
		/// Read only when setSlotIndex is enabled; a fixed index here replaces the start index plus
		/// cell index rule.
		/// </summary>
		[ORKEditorHelp("Slot Index", "Define the index of the shortcut slot that will be displayed by this cell.", "")] 
		[ORKEditorLayout("setSlotIndex", true, endCheckGroup=true)]
		public int slotIndex = 0;
	}
	
	/// <summary>
	/// Status value bonus display.
	/// </summary>
	public class StatusValueBonusDisplay : BaseData
	{
		/// <summary>
		/// One entry per language, sized from ORK.Languages.Count, and read with ORK.Game.Language,
		/// so the array must have an entry for the active language index.
		/// </summary>
		[ORKEditorHelp("Info Text", "The text displayed above the status value bonus list.", "")]
		[ORKEditorInfo("Info Text", "The text displayed above the status value bonus list.", "", endFoldout=true, isTextArea=true)]
		[ORKEditorArray(ORKDataType.Text)]
		public string[] infoText = ArrayHelper.CreateArray (ORK.Languages.Count, "");
		
		
		[ORKEditorHelp("Line Separation", "Each status value bonus will be in its own line.\n"+
		               "If disabled, a separation text will be used.", "")]
		[ORKEditorInfoAttribute(separator=true)]
		public bool lineSeparation = true;
		
		/// <summary>
		/// Used only when lineSeparation is false; it is placed between two entries, never before
		/// the first one.
		/// </summary>
		[ORKEditorHelp("Separation", "The text used to separate status value bonuses.", "")]
		[ORKEditorLayout("lineSeparation", false, endCheckGroup=true)]
		public string separation = " ";
		
		
		/// <summary>
		/// Gates the third branch in both text methods; when false, status values with a zero
		/// change produce no text and no separator.
		/// </summary>
		[ORKEditorHelp("Show No Value Change", "Show status values that don't get a bonus.", "")]
		[ORKEditorInfoAttribute(separator=true)]
		public bool showNoValueChange = false;
		
		[ORKEditorHelp("Negative Change", "The text used to display negative value changes.", "")]
		[ORKEditorInfo("Negative Change Text", "The text used to display negative value changes.", "", endFoldout=true, isTextArea=true,
		               label = new string[]{"%n = name, %sn = short name, %d = description, %i = icon, %v = value change"})]
		[ORKEditorArray(ORKDataType.Text)]
		public string[] negativeChange = ArrayHelper.CreateArray (ORK.Languages.Count, "%n %v");

		[ORKEditorHelp("Positive Change", "The text used to display positive value changes.", "")]
		[ORKEditorInfo("Positive Change Text", "The text used to display positive value changes.", "", endFoldout=true, isTextArea=true,
		               label = new string[]{"%n = name, %sn = short name, %d = description, %i = icon, %v = value change"})]
		[ORKEditorArray(ORKDataType.Text)]
		public string[] positiveChange = ArrayHelper.CreateArray (ORK.Languages.Count, "%n +%v");
		
		/// <summary>
		/// The %v placeholder in this template is always replaced with the literal "0" rather than
		/// a formatted value.
		/// </summary>
		[ORKEditorHelp("No Value Change", "The text used to display no value changes.", "")]
		[ORKEditorInfo("No Value Change", "The text used to display no value changes.", "", endFoldout=true, isTextArea=true,
		               label = new string[]{"%n = name, %sn = short name, %d = description, %i = icon, %v = value change"})]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorLayout("showNoValueChange", true, endCheckGroup=true)]
		public string[] noChange = ArrayHelper.CreateArray (ORK.Languages.Count, "%n 0");
		
		
		/// <summary>
		/// Gets the status value text.
		/// </summary>
		/// <returns>The status value text.</returns>
		public string GetValueText(StatusPreviewInformation info)
		{
			// Stays empty until the first visible entry is appended, so its length tells whether a
			// separator is needed.
			StringBuilder builder = new StringBuilder();
			// The loop index is used both into the preview's values and as the status value index
			// for ORK.StatusValues.Get, so both must share the same order.
			for(int i = 0; i < info.statusValue.Length; ++i)
			{
				// The sign of the change picks the template: below zero uses negativeChange, above
				// zero uses positiveChange, and exactly zero uses noChange only when
				// showNoValueChange is set.
				if(info.statusValue[i] < 0)
				{
					StatusValueSetting valueSetting = ORK.StatusValues.Get(i);
					// Hidden status values are skipped entirely, so they add neither text nor a
					// separator.
					if(!valueSetting.hidden)
					{
						// Adds the separator before every entry except the first, e.g. values 5
						// and -3 with line separation give "name +5", a newline, then the second
						// entry.
						if(builder.Length>0)
							builder.Append(lineSeparation ? "\n" : separation);
						// Placeholders are filled in sequence in the current language's template,
						// with %v getting the formatted signed change.
						builder.Append(negativeChange[ORK.Game.Language]
						               .Replace("%n", valueSetting.GetName())
						               .Replace("%sn", valueSetting.GetShortName())
						               .Replace("%d", valueSetting.GetDescription())
						               .Replace("%i", valueSetting.GetIconTextCode())
						               .Replace("%v", valueSetting.FormatValue(info.statusValue[i])));
					}
				}
				else if(info.statusValue[i] > 0)
				{
					StatusValueSetting valueSetting = ORK.StatusValues.Get(i);
					if(!valueSetting.hidden)
					{
						if(builder.Length>0)
							builder.Append(lineSeparation ? "\n" : separation);
						builder.Append(positiveChange[ORK.Game.Language]
						               .Replace("%n", valueSetting.GetName())
						               .Replace("%sn", valueSetting.GetShortName())
						               .Replace("%d", valueSetting.GetDescription())
						               .Replace("%i", valueSetting.GetIconTextCode())
						               .Replace("%v", valueSetting.FormatValue(info.statusValue[i])));
					}
				}
				else if(showNoValueChange)
				{
					// A zero change reaches this branch only when showNoValueChange is enabled.
					StatusValueSetting valueSetting = ORK.StatusValues.Get(i);
					if(!valueSetting.hidden)
					{
						if(builder.Length>0)
							builder.Append(lineSeparation ? "\n" : separation);
						builder.Append(noChange[ORK.Game.Language]
						               .Replace("%n", valueSetting.GetName())
						               .Replace("%sn", valueSetting.GetShortName())
						               .Replace("%d", valueSetting.GetDescription())
						               .Replace("%i", valueSetting.GetIconTextCode())
						               .Replace("%v", "0"));
					}
				}
			}
			// The info text is prepended only when at least one entry was written, with no
			// separator between it and the first entry, so it needs its own trailing newline if
			// one is wanted.
			if(builder.Length > 0 && infoText[ORK.Game.Language] != "")
				builder.Insert(0, infoText[ORK.Game.Language]);
			return builder.ToString();
		}
		
		/// <summary>
		/// Gets the status value percent text.
		/// </summary>
		/// <returns>The status value percent text.</returns>
		public string GetPercentText(StatusPreviewInformation info)
		{
			StringBuilder builder = new StringBuilder();
			for(int i = 0; i < info.statusValue.Length; ++i)
			{
				// The total modifier is a factor around 1, so subtracting 1 gives the relative
				// change, e.g. 1.25 gives 0.25 and a positive entry, 0.8 gives -0.2 and a negative
				// entry, and exactly 1 gives 0.
				float percent = info.GetTotalStatusValueModifier(i) - 1;
				if(percent < 0)
				{
					// Uses the same index-to-setting lookup and hidden check as GetValueText.
					StatusValueSetting valueSetting = ORK.StatusValues.Get(i);
					if(!valueSetting.hidden)
					{
						if(builder.Length>0)
							builder.Append(lineSeparation ? "\n" : separation);
						// The fraction is multiplied by 100 before formatting, so -0.2 is passed
						// as -20.
						builder.Append(negativeChange[ORK.Game.Language]
						               .Replace("%n", valueSetting.GetName())
						               .Replace("%sn", valueSetting.GetShortName())
						               .Replace("%d", valueSetting.GetDescription())
						               .Replace("%i", valueSetting.GetIconTextCode())
						               .Replace("%v", valueSetting.FormatPercent(percent*100)));
					}
				}
				else if(percent > 0)
				{
					StatusValueSetting valueSetting = ORK.StatusValues.Get(i);
					if(!valueSetting.hidden)
					{
						if(builder.Length>0)
							builder.Append(lineSeparation ? "\n" : separation);
						// Same template as GetValueText, so the same positive text shows either an
						// amount or a percent depending on the method called.
						builder.Append(positiveChange[ORK.Game.Language]
						               .Replace("%n", valueSetting.GetName())
						               .Replace("%sn", valueSetting.GetShortName())
						               .Replace("%d", valueSetting.GetDescription())
						               .Replace("%i", valueSetting.GetIconTextCode())
						               .Replace("%v", valueSetting.FormatPercent(percent*100)));
					}
				}
				else if(showNoValueChange)
				{
					// Reached only when the modifier is exactly 1 and showNoValueChange is
					// enabled.
					StatusValueSetting valueSetting = ORK.StatusValues.Get(i);
					if(!valueSetting.hidden)
					{
						if(builder.Length>0)
							builder.Append(lineSeparation ? "\n" : separation);
						// As in GetValueText, %v is the literal "0" here, not a formatted percent.
						builder.Append(noChange[ORK.Game.Language]
						               .Replace("%n", valueSetting.GetName())
						               .Replace("%sn", valueSetting.GetShortName())
						               .Replace("%d", valueSetting.GetDescription())
						               .Replace("%i", valueSetting.GetIconTextCode())
						               .Replace("%v", "0"));
					}
				}
			}
			// Same rule as GetValueText: with no visible entries the result is an empty string,
			// even if an info text is set.
			if(builder.Length > 0 && infoText[ORK.Game.Language] != "")
				builder.Insert(0, infoText[ORK.Game.Language]);
			return builder.ToString();
		}
	}
}
