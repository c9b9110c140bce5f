namespace MivoDor
{
	using System.Text;
	using UnityEngine;
	
	/// <summary>
	/// Settings for the status value change display in info window.
	/// </summary>
	public class StatusValueChangeDisplay : BaseData
	{
		/// <summary>
		/// Show the status value change text even if no status value is changed.
		/// If disabled, the status value change text will only be displayed if at least 1 status value is changed.
		/// </summary>
		[ORKEditorHelp("Show No Change", "Show the status value change text even if no status value is changed.\nIf disabled, the status value change text will only be displayed if at least 1 status value is changed.", "")]
		public bool showNoChange = false;
		/// <summary>
		/// The text displayed above the status value change list.
		/// </summary>
		[ORKEditorInfo(	"Info Text", 
		                "The text displayed above the status value change list.", "",
		                endFoldout=true,
		                isTextArea=true)]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorHelp("Info Text", "The text displayed above the status value change list.", "")]
		public string[] infoText = ArrayHelper.CreateArray<string>(
		                                                 ORK.Languages.Count, 
		                                                 "");
		/// <summary>
		/// Each status value change will be in its own line.
		/// If disabled, a separation text will be used.
		/// </summary>
		[ORKEditorInfo(separator=true)]
		
		[ORKEditorHelp("Line Separation", "Each status value change will be in its own line.\nIf disabled, a separation text will be used.", "")]
		public bool lineSeparation = true;
		/// <summary>
		/// The text used to separate status value changes.
		/// </summary>
		[ORKEditorLayout("lineSeparation", false, 
		                 endCheckGroup=true)]
		
		[ORKEditorHelp("Separation", "The text used to separate status value changes.", "")]
		public string separation = ", ";
		/// <summary>
		/// Show status values that aren't changed.
		/// </summary>
		[ORKEditorInfo(separator=true)]
		
		[ORKEditorHelp("Show No Value Change", "Show status values that aren't changed.", "")]
		public bool showNoValueChange = false;
		
		/// <summary>
		/// Negative value changes will be displayed as positive values.
		/// </summary>
		[ORKEditorInfo("Negative Change Text", "The text used to display negative value changes.")]
		
		[ORKEditorHelp("Absolute Values", "Negative value changes will be displayed as positive values.", "")]
		public bool negativeChangeAbsolute = false;
		/// <summary>
		/// The text used to display negative value changes.
		/// Wildcards:
		/// %n -> status value name
		/// %d -> status value description
		/// %i -> status value icon
		/// %v -> value change
		/// %new -> new value
		/// %max -> maximum value
		/// %min -> minimum value
		/// % -> current value
		/// </summary>
		[ORKEditorInfo(endFoldout=true,
		               isTextArea=true,
		               label=new string[]{
					"%n = status value name, %d = status value description, %i = status value icon",
					"% = current value, %v = value change, %new = new value",
					"%max = maximum value, %min = minimum value"})]
		[ORKEditorArray(ORKDataType.String)]
		
		[ORKEditorHelp("Negative Change", "The text used to display negative value changes.", "")]
		public string[] negativeChange = ArrayHelper.CreateArray<string>(
		                                                 ORK.Languages.Count, 
		                                                 "%n %v");
		
		/// <summary>
		/// Negative value changes will be displayed as positive values.
		/// </summary>
		[ORKEditorInfo("Negative Change Range Text", "The text used to display negative value change ranges with a minimum and maximum value instead of a single value.")]
		
		[ORKEditorHelp("Absolute Values", "Negative value changes will be displayed as positive values.", "")]
		public bool negativeChangeRangeAbsolute = false;
		/// <summary>
		/// The text used to display negative value change ranges.
		/// Wildcards:
		/// %n -> status value name
		/// %d -> status value description
		/// %i -> status value icon
		/// %vmin -> minimum value change
		/// %vmax -> maximum value change
		/// %newmin -> new minimum value
		/// %newmax -> new maximum value
		/// %max -> maximum value
		/// %min -> minimum value
		/// % -> current value
		/// </summary>
		[ORKEditorInfo(endFoldout=true,
		               isTextArea=true,
		               label=new string[]{
					"%n = status value name, %d = status value description, %i = status value icon",
					"% = current value, %vmin = minimum value change, %newmin = new minimum value",
					"%vmax = maximum value change, %newmax = new maximum value",
					"%max = maximum value, %min = minimum value"})]
		[ORKEditorArray(ORKDataType.String)]
		
		[ORKEditorHelp("Negative Change Range", "The text used to display negative value change ranges with a minimum and maximum value instead of a single value.", "")]
		public string[] negativeChangeRange = ArrayHelper.CreateArray<string>(
		                                                 ORK.Languages.Count, 
		                                                 "%n %vmin ~ %vmax");
		
		/// <summary>
		/// The text used to display positive value changes.
		/// Wildcards:
		/// %n -> status value name
		/// %d -> status value description
		/// %i -> status value icon
		/// %v -> value change
		/// %new -> new value
		/// %max -> maximum value
		/// %min -> minimum value
		/// % -> current value
		/// </summary>
		[ORKEditorInfo("Positive Change Text", "The text used to display positive value changes.",
		               endFoldout=true,
		               isTextArea=true,
		               label=new string[]{
					"%n = status value name, %d = status value description, %i = status value icon",
					"% = current value, %v = value change, %new = new value",
					"%max = maximum value, %min = minimum value"})]
		[ORKEditorArray(ORKDataType.String)]
		
		[ORKEditorHelp("Positive Change", "The text used to display positive value changes.", "")]
		public string[] positiveChange = ArrayHelper.CreateArray<string>(
		                                                 ORK.Languages.Count, 
		                                                 "%n +%v");

		/// <summary>
		/// The text used to display positive value change ranges.
		/// Wildcards:
		/// %n -> status value name
		/// %d -> status value description
		/// %i -> status value icon
		/// %vmin -> minimum value change
		/// %vmax -> maximum value change
		/// %newmin -> new minimum value
		/// %newmax -> new maximum value
		/// %max -> maximum value
		/// %min -> minimum value
		/// % -> current value
		/// </summary>
		[ORKEditorInfo("Positive Change Range Text", "The text used to display positive value change ranges with a minimum and maximum value instead of a single value.",
		               endFoldout=true,
		               isTextArea=true,
		               label=new string[]{
					"%n = status value name, %d = status value description, %i = status value icon",
					"% = current value, %vmin = minimum value change, %newmin = new minimum value",
					"%vmax = maximum value change, %newmax = new maximum value",
					"%max = maximum value, %min = minimum value"})]
		[ORKEditorArray(ORKDataType.String)]
		
		[ORKEditorHelp("Positive Change Range", "The text used to display positive value change ranges with a minimum and maximum value instead of a single value.", "")]
		public string[] positiveChangeRange = ArrayHelper.CreateArray<string>(
		                                                 ORK.Languages.Count, 
		                                                 "%n +%vmin ~ +%vmax");

		/// <summary>
		/// The text used to display no value changes.
		/// Wildcards:
		/// %n -> status value name
		/// %d -> status value description
		/// %i -> status value icon
		/// %v -> value change
		/// %new -> new value
		/// %max -> maximum value
		/// %min -> minimum value
		/// % -> current value
		/// </summary>
		[ORKEditorInfo(	"No Value Change", "The text used to display no value changes.",
		               endFoldout=true,
		               isTextArea=true,
		               label=new string[]{
					"%n = status value name, %d = status value description, %i = status value icon",
					"% = current value, %v = value change, %new = new value",
					"%max = maximum value, %min = minimum value"})]
		[ORKEditorArray(ORKDataType.String)]
		
		[ORKEditorHelp("No Value Change", "The text used to display no value changes.", "")]
		[ORKEditorLayout("showNoValueChange", true, 
		                 endCheckGroup=true)]
		public string[] noChange = ArrayHelper.CreateArray<string>(
		                                                 ORK.Languages.Count, 
		                                                 "%n 0");

		/// <summary>
		/// Init
		/// </summary>
		public StatusValueChangeDisplay()
		{
		
		}
		
		/// <summary>
		/// Gets the text of the status value changes.
		/// </summary>
		/// <returns>The text of the status value changes.</returns>
		/// <param name="info">The status value change information.</param>
		public string GetValueText(Combatant combatant, StatusValueChangeInformation info, bool isBestiary)
		{
			// Returns an empty string when info is null, or when nothing changes and showNoChange
			// is off. Otherwise the localized info text is always the first entry, even if no line
			// follows it.
			if(info != null && (this.showNoChange == true || info.HasChanges == true))
			{
				// Because the builder starts with the info text, the first change line is also
				// preceded by a separator whenever the info text is not empty.
				StringBuilder builder = new StringBuilder(this.infoText[ORK.Game.Language]);
				// Walks the minValue array by index and reads maxValue and combatant.Status at the
				// same index, so all three must be at least minValue.Length long.
				for(int i = 0; i < info.minValue.Length; i++)
				{
					// Differing min and max mean a random or ranged change, shown with the range
					// texts. Equal values are a single fixed change.
					if(info.minValue[i] != info.maxValue[i])
					{
						// These are the resulting new values used for %newmin and %newmax. The raw
						// change amounts are passed separately.
						int minValue = info.GetValueMin(combatant, i);
						int maxValue = info.GetValueMax(combatant, i);
						// A range is treated as negative when its minimum is negative. A range
						// like -5 to +3 therefore uses the negative range text.
						if(info.minValue[i] < 0)
						{
							this.AddTextRange(builder, 
							                  this.negativeChangeRange[ORK.Game.Language], 
							                  combatant.Status[i], 
							                  info.minValue[i],
							                  info.maxValue[i],
							                  minValue,
							                  maxValue,
							                  this.negativeChangeRangeAbsolute, 
							                  isBestiary);
						}
						else if(info.minValue[i] >= 0)
						{
							// The positive range text never displays absolute values, so false is
							// always passed here.
							this.AddTextRange(builder, 
							                  this.positiveChangeRange[ORK.Game.Language], 
							                  combatant.Status[i], 
							                  info.minValue[i],
							                  info.maxValue[i],
							                  minValue,
							                  maxValue,
							                  false, 
							                  isBestiary);
						}
					}
					else
					{
						// With min equal to max, the minimum result is also the single new value.
						int newValue = info.GetValueMin(combatant, i);
						if(info.minValue[i] < 0)
						{
							this.AddText(builder, 
							             this.negativeChange[ORK.Game.Language], 
							             combatant.Status[i], 
							             info.minValue[i],
							             newValue,
							             this.negativeChangeAbsolute, 
							             isBestiary);
						}
						else if(info.minValue[i] > 0)
						{
							this.AddText(builder, 
							             this.positiveChange[ORK.Game.Language], 
							             combatant.Status[i], 
							             info.minValue[i],
							             newValue,
							             false, 
							             isBestiary);
						}
						else if(this.showNoValueChange == true)
						{
							this.AddText(builder, 
							             this.noChange[ORK.Game.Language], 
							             combatant.Status[i], 
							             0,
							             newValue,
							             false, 
							             isBestiary);
						}
					}
				}
				return builder.ToString();
			}

			return "";
		}
		
		/// <summary>
		/// Adds the text.
		/// </summary>
		/// <param name="builder">Builder.</param>
		/// <param name="text">Text.</param>
		/// <param name="sv">Status Value</param>
		/// <param name="changeValue">Change value.</param>
		/// <param name="newValue">New value.</param>
		/// <param name="absolute">If set to <c>true</c> absolute.</param>
		/// <param name="isBestiary">If set to <c>true</c> shows unknown.</param>
		private void AddText(StringBuilder builder, string text, StatusValue sv, int changeValue, int newValue, bool absolute, bool isBestiary)
		{
			// Only negative changes are flipped, so -12 is displayed as 12. Positive values pass
			// through unchanged.
			if(absolute == true && changeValue < 0)
			{
				changeValue = Mathf.Abs(changeValue);
			}
			// Every entry after the first non-empty content is joined with a newline, or with the
			// separation text when lineSeparation is off.
			if(builder.Length > 0)
			{
				builder.Append(this.lineSeparation == true ? "\n" : this.separation);
			}
			// Replace order matters: longer wildcards must be substituted before shorter ones that
			// are their prefixes. %new comes before %n, and %min and %max come before the bare %,
			// which runs last and consumes any % left in the text. Reordering would corrupt the
			// output, for example %new would be read as the name followed by "ew".
			builder.Append(text
			//new value
			               .Replace("%new", isBestiary == true ? ORK.Game.Bestiary.Settings.statusValue.unknownText[ORK.Game.Language]: 
			         			sv.Setting.FormatValue(newValue))
			//status name
			               .Replace("%n", sv.Setting.GetName())
			//description of status value
			               .Replace("%d", sv.Setting.GetDescription())
			//icon of status value
			               .Replace("%i", sv.Setting.GetIconTextCode())
			//change value
			               .Replace("%v", sv.Setting.FormatValue(changeValue))
			//minimum value (status value can be at max)
			               .Replace("%min", isBestiary == true ? ORK.Game.Bestiary.Settings.statusValue.unknownText[ORK.Game.Language]: 
			         			sv.Setting.FormatValue(sv.GetMinValue()))
			//maximum value (status value is at max)
			               .Replace("%max", isBestiary == true ? ORK.Game.Bestiary.Settings.statusValue.unknownText[ORK.Game.Language]: 
			         			sv.Setting.FormatValue(sv.GetMaxValue()))
			//current value
			               .Replace("%", isBestiary == true ? ORK.Game.Bestiary.Settings.statusValue.unknownText[ORK.Game.Language]: 
			         			sv.Setting.FormatValue(sv.GetValue()))
			              );
		}
		
		/// <summary>
		/// Adds the text range.
		/// </summary>
		/// <param name="builder">Builder.</param>
		/// <param name="text">Text.</param>
		/// <param name="sv">Status Value.</param>
		/// <param name="changeValueMin">Minimum change value.</param>
		/// <param name="changeValueMax">Maximum change value.</param>
		/// <param name="newValueMin">New minimum value.</param>
		/// <param name="newValueMax">New maximum value.</param>
		/// <param name="absolute">If set to <c>true</c> absolute.</param>
		/// <param name="isBestiary">If set to <c>true</c> shows unknown.</param>
		private void AddTextRange(StringBuilder builder, string text, StatusValue sv, int changeValueMin, int changeValueMax, int newValueMin, int newValueMax, bool absolute, bool isBestiary)
		{
			// In absolute mode both ends become positive and are then ordered ascending. For
			// example, -10 and -3 become 3 ~ 10.
			if(absolute == true)
			{
				if(changeValueMin < 0)
				{
					changeValueMin = Mathf.Abs(changeValueMin);
				}
				if(changeValueMax < 0)
				{
					changeValueMax = Mathf.Abs(changeValueMax);
				}
				if(changeValueMin > changeValueMax)
				{
					int tmp = changeValueMin;
					changeValueMin = changeValueMax;
					changeValueMax = tmp;
				}
			}
			else if(Mathf.Abs(changeValueMin) > Mathf.Abs(changeValueMax))
			{
				int tmp = changeValueMin;
				changeValueMin = changeValueMax;
				changeValueMax = tmp;
			}
			if(builder.Length > 0)
			{
				builder.Append(this.lineSeparation == true ? "\n" : this.separation);
			}
			// %newmin and %newmax must be replaced before %n, and %vmin and %vmax before %min and
			// %max. The bare % must stay last.
			builder.Append(text
			//new minimum and maximum value
			               .Replace("%newmin", isBestiary == true ? ORK.Game.Bestiary.Settings.statusValue.unknownText[ORK.Game.Language]: 
			         			sv.Setting.FormatValue(newValueMin))
			               .Replace("%newmax", isBestiary == true ? ORK.Game.Bestiary.Settings.statusValue.unknownText[ORK.Game.Language]: 
			         			sv.Setting.FormatValue(newValueMax))
			//status name
			               .Replace("%n", sv.Setting.GetName())
			//description of status value
			               .Replace("%d", sv.Setting.GetDescription())
			//icon of status value
			               .Replace("%i", sv.Setting.GetIconTextCode())
			//change value minimum and maximum
			               .Replace("%vmin", sv.Setting.FormatValue(changeValueMin))
			               .Replace("%vmax", sv.Setting.FormatValue(changeValueMax))
			//minimum value (status value can be at max)
			               .Replace("%min", isBestiary == true ? ORK.Game.Bestiary.Settings.statusValue.unknownText[ORK.Game.Language]: 
			         			sv.Setting.FormatValue(sv.GetMinValue()))
			//maximum value (status value is at max)
			               .Replace("%max", isBestiary == true ? ORK.Game.Bestiary.Settings.statusValue.unknownText[ORK.Game.Language]: 
			         			sv.Setting.FormatValue(sv.GetMaxValue()))
			//current value
			               .Replace("%", isBestiary == true ? ORK.Game.Bestiary.Settings.statusValue.unknownText[ORK.Game.Language]: 
			         			sv.Setting.FormatValue(sv.GetValue()))
			              );
		}
	}
}
