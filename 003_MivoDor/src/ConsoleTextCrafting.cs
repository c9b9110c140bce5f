/*
 * Formats and prints a console line when a combatant learns or forgets something such as an
 * ability or a recipe. PrintNoRange fills the user, type and content placeholders plus a
 * preformatted quantity, and writes the result to the global console, the user's combatant
 * console, or both. PrintLearnRange and PrintForgetRange first test the user against the learning
 * or forgetting range from the console settings, then delegate to PrintNoRange.
 */
using System;

namespace MivoDor
{
		public class ConsoleTextCrafting : BaseData
		{
				#region Fields

#pragma warning disable

				[ORKEditorHelp("Enabled", "Display this console text.", "")]
				public bool enabled = true;

				[ORKEditorHelp("Console Type", "Select the console type this text will be displayed in.", "")]
				[ORKEditorInfo(ORKDataType.ConsoleType)]
				[ORKEditorLayout("enabled", true)]
				public int typeID = 0;

				[ORKEditorHelp("Text", "The text used to display learning/forgetting an ability tree, ability, crafting recipe or log." 
						+ "\nPlease note that crafting recipes and logs are only available for the player.", "")]
				[ORKEditorInfo(isTextArea = true, separator = true, label = new string[]{ "%n = name, %sn = short name, %d = description, %i = icon, % = quantity",
						"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
						"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"})]
				[ORKEditorArray(ORKDataType.Text, foldout = true, languageFoldout = true)]
				[ORKEditorLayout(endCheckGroup = true)]
				public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

#pragma warning restore
		
				#endregion

				#region Constructors

				public ConsoleTextCrafting()
				{
				}
		
				public ConsoleTextCrafting(string text)
				{
						this.text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, text);
				}

				#endregion
				
				#region Methods			

				public void PrintNoRange(Combatant user, IContent content, string quantity)
				{
						if (this.enabled)
						{
								if (ORK.Game.Console.Enabled 
										|| ORK.ConsoleSettings.useCombatantConsoles)
								{
										IContentSimple type = content.GetTypeContent();

										// Bare % is replaced last because it is the start of every
										// other placeholder. The quantity string is inserted
										// unchanged, so "learned % %n" with quantity "2" gives
										// "learned 2 " followed by the content name.
										string t = 
												this.text[ORK.Game.Language]
												.Replace("%un", user.GetName())
												.Replace("%usn", user.GetShortName())
												.Replace("%ud", user.GetDescription())
												.Replace("%ui", user.GetIconTextCode())
												.Replace("%tn", (type != null) ? type.GetName() : "")
												.Replace("%tsn", (type != null) ? type.GetShortName() : "")
												.Replace("%td", (type != null) ? type.GetDescription() : "")
												.Replace("%ti", (type != null) ? type.GetIconTextCode() : "")
												.Replace("%n", (content != null) ? content.GetName() : "")
												.Replace("%sn", (content != null) ? content.GetShortName() : "")
												.Replace("%d", (content != null) ? content.GetDescription() : "")
												.Replace("%i", (content != null) ? content.GetIconTextCode() : "")
												.Replace("%", quantity);
										// The same text goes to each enabled output, so with both
										// switched on it appears in both consoles.
										if (ORK.Game.Console.Enabled)
										{
												ORK.Game.Console.AddLine(t, this.typeID);
										}
										if (ORK.ConsoleSettings.useCombatantConsoles)
										{
												user.Console.AddLine(t, this.typeID);
										}
								}
						}
				}

				/// <summary>
				/// Checking enabled before the range test lets a disabled text skip that test;
				/// PrintNoRange checks enabled again, together with the console switches.
				/// </summary>
				public void PrintLearnRange(Combatant user, IContent content, string quantity)
				{
						if (this.enabled)
						{
								if (ORK.ConsoleSettings.learningRange.InRange(user))
								{
										this.PrintNoRange(user, content, quantity);
								}
						}
				}

				/// <summary>
				/// Works like PrintLearnRange but tests the forgetting range from the console
				/// settings.
				/// </summary>
				public void PrintForgetRange(Combatant user, IContent content, string quantity)
				{
						if (this.enabled)
						{
								if (ORK.ConsoleSettings.forgettingRange.InRange(user))
								{
										this.PrintNoRange(user, content, quantity);
								}
						}
				}
				#endregion
		}
}
