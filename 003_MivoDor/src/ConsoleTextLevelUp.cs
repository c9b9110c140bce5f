/*
 * Builds a level-up message from a per-language template and sends it to the global console, the
 * combatant's own console, or both. Print checks the enabled flag, that at least one console is
 * active and that the combatant is in the level-up range before it formats anything.
 */
using System;

namespace MivoDor
{
	/// <summary>
	/// Defines a console text displayed when one or more levels are gained.
	/// </summary>
	public class ConsoleTextLevelUp : BaseData
	{
		[ORKEditorHelp("Enabled", "Display this console text.", "")]
		public bool enabled = true;
		
		[ORKEditorHelp("Console Type", "Select the console type this text will be displayed in.", "")]
		[ORKEditorInfo(type=ORKDataType.ConsoleType)]
		[ORKEditorLayout("enabled", true)]
		public int typeID = 0;
		[ORKEditorHelp("Text", "The text used to display a level up.\n" +
		               "Please note that only class, ability and equipment level up use the %n, %d" +
		               " and %i text codes.","")]
		[ORKEditorInfo(isTextArea=true,
		               label=new string[]{"%un = user name, %usn = user short name, %ud = user description, %ui = user icon",
		               "%n = name, %sn = short name, %d = description, %i = icon, % = new level"},
		               separator=true)]
		[ORKEditorArray(ORKDataType.TextAreaField, foldout=true, languageFoldout=true)]
		[ORKEditorLayout(endCheckGroup=true)]
		public string[] text = ArrayHelper.CreateArray<string> (ORK.Languages.Count, "");
		
		public ConsoleTextLevelUp()
		{
		}

		public ConsoleTextLevelUp(string text)
		{
			// Fills every language slot with the same template.
			this.text = ArrayHelper.CreateArray<string> (ORK.Languages.Count, text);
		}

		public void Print(Combatant user, IContentSimple content, string level)
		{
			if (this.enabled
					&& (ORK.ConsoleSettings.useCombatantConsoles || ORK.Game.Console.Enabled)
					&& ORK.ConsoleSettings.levelUpRange.InRange(user))
			{
				// %n runs after the user codes so it cannot eat the tail of %un, and bare % runs
				// last since it would cut into every other code; "%un is now level %" with user
				// "Ann" and level "5" gives "Ann is now level 5".
				string str = text[ORK.Game.Language].Replace("%un", user.GetName())
						.Replace("%usn", user.GetShortName())
						.Replace("%ud", user.GetDescription())
						.Replace("%ui", user.GetIconTextCode())
						.Replace("%n", content.GetName())
						.Replace("%sn", content.GetShortName())
						.Replace("%d", content.GetDescription())
						.Replace("%i", content.GetIconTextCode())
						.Replace("%", level);

				if (ORK.Game.Console.Enabled)
				{
					ORK.Game.Console.AddLine(str, this.typeID);
				}
				// This is not an else branch, so with both options on the same line reaches both
				// consoles.
				if (ORK.ConsoleSettings.useCombatantConsoles)
				{
					user.Console.AddLine(str, this.typeID);
				}
			}
		}
	}
}
