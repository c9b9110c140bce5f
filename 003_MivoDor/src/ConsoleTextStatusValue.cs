/*
 * Builds a status-value change message from a per-language template and sends it to the global
 * console, the combatant's console, or both. It uses the same gate and replacement order as the
 * level-up text, but checks the status range and fills the final % from the change amount.
 */
using System;

namespace MivoDor
{
	/// <summary>
	/// Defines a console text displayed when a combatants status value gets modified.
	/// </summary>
	public class ConsoleTextStatusValue : BaseData
	{
		[ORKEditorHelp("Enabled", "Display this console text.", "")]
		public bool enabled = true;

		[ORKEditorHelp("Console Type", "Select the console type this text will be displayed in.", "")]
		[ORKEditorInfo(type=ORKDataType.ConsoleType)]
		[ORKEditorLayout("enabled", true)]
		public int typeID = 0;

		[ORKEditorHelp("Text", "The text used to display status value changes.", "")]
		[ORKEditorInfo(isTextArea=true,
		               label=new string[]{"%un = user name, %usn = user short name, %ud = user description, %ui = user icon",
				"%n = status value name, %sn = status value short name, %d = status value description, %i = status value icon, % = value (positive number)"},
		               separator=true)]
		[ORKEditorArray(ORKDataType.TextAreaField, foldout=true, languageFoldout=true)]
		[ORKEditorLayout(endCheckGroup=true)]
		public string[] text = ArrayHelper.CreateArray<string> (ORK.Languages.Count, "");

		public ConsoleTextStatusValue()
		{
		}

		public ConsoleTextStatusValue(string text)
		{
			this.text = ArrayHelper.CreateArray<string> (ORK.Languages.Count, text);
		}

		public void Print(Combatant user, StatusValueSetting statusValue, int change)
		{
			if (this.enabled
					&& (ORK.ConsoleSettings.useCombatantConsoles || ORK.Game.Console.Enabled)
			    	&& ORK.ConsoleSettings.statusRange.InRange(user))
			{
				// A null status value turns the name, short name, description and icon codes into
				// empty text, and % then gets the raw change, so with change 25 "% HP" becomes "25
				// HP". Otherwise the setting's FormatValue shapes the number.
				string str = text[ORK.Game.Language].Replace("%un", user.GetName())
						.Replace("%usn", user.GetShortName())
						.Replace("%ud", user.GetDescription())
						.Replace("%ui", user.GetIconTextCode())
						.Replace("%n", statusValue != null ? statusValue.GetName() : "")
						.Replace("%sn", statusValue != null ? statusValue.GetShortName() : "")
						.Replace("%d", statusValue != null ? statusValue.GetDescription() : "")
						.Replace("%i", statusValue != null ? statusValue.GetIconTextCode() : "")
						.Replace("%", statusValue != null ? statusValue.FormatValue(change) : change.ToString());

				if (ORK.Game.Console.Enabled)
				{
					ORK.Game.Console.AddLine(str, this.typeID);
				}
				// This check is independent of the one above, so both consoles can get the same
				// line.
				if (ORK.ConsoleSettings.useCombatantConsoles)
				{
					user.Console.AddLine(str, this.typeID);
				}
			}
		}
	}
}
