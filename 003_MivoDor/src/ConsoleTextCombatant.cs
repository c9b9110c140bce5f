/*
 * Builds an information line about a combatant from a per-language template and adds it to the
 * global console, the combatant's own console, or both. Print fills the name, type, current class
 * and level placeholders in one chain, and only builds the text when at least one of the two
 * outputs is switched on.
 */
using System;

namespace MivoDor
{
		public class ConsoleTextCombatant : BaseData
		{
				#region Fields

#pragma warning disable

				[ORKEditorHelp("Enabled", "Display this console text.", "")]
				public bool enabled = true;

				[ORKEditorHelp("Console Type", "Select the console type this text will be displayed in.", "")]
				[ORKEditorInfo(ORKDataType.ConsoleType)]
				[ORKEditorLayout("enabled", true)]
				public int typeID = 0;

				[ORKEditorHelp("Text", "The text used to display information.", "")]
				[ORKEditorInfo(isTextArea = true, separator = true, label = new string[]{ "%n = name, %sn = short name, %d = description, %i = icon",
						"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
						"%cn = class name, %csn = class short name, %cd = class description, %ci = class icon",
						"%lvl = level, %clvl = class level" })]
				[ORKEditorArray(ORKDataType.Text, foldout = true, languageFoldout = true)]
				[ORKEditorLayout(endCheckGroup = true)]
				public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

#pragma warning restore
		
				#endregion

				#region Constructors

				public ConsoleTextCombatant()
				{
				}
		
				public ConsoleTextCombatant(string text)
				{
						this.text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, text);
				}

				#endregion
				
				#region Methods			

				public void Print(Combatant combatant)
				{
						if (this.enabled)
						{
								// The text is built once and reused for both outputs, so building
								// is skipped entirely when neither the global console nor
								// combatant consoles are in use.
								if (ORK.Game.Console.Enabled 
										|| ORK.ConsoleSettings.useCombatantConsoles)
								{
										// The type and the current class are used without null
										// checks, so the combatant must have both.
										IContentSimple type = combatant.GetTypeContent();
										Class cclass = combatant.Class.Current;

										// These are literal substring replacements. No placeholder
										// here is the start of another, so their order does not
										// change the result.
										string t = 
												this.text[ORK.Game.Language]
												.Replace("%n", combatant.GetName())
												.Replace("%sn", combatant.GetShortName())
												.Replace("%d", combatant.GetDescription())
												.Replace("%i", combatant.GetIconTextCode())
												.Replace("%tn", type.GetName())
												.Replace("%tsn", type.GetShortName())
												.Replace("%td", type.GetDescription())
												.Replace("%ti", type.GetIconTextCode())
												.Replace("%cn", cclass.GetName())
												.Replace("%csn", cclass.GetShortName())
												.Replace("%cd", cclass.GetDescription())
												.Replace("%ci", cclass.GetIconTextCode())
												.Replace("%lvl", combatant.Status.LevelFormatted)
												.Replace("%clvl", combatant.Class.LevelFormatted);

										// Each output is checked separately, so with both enabled
										// the same line appears once in each console.
										if (ORK.Game.Console.Enabled)
										{
												ORK.Game.Console.AddLine(t, this.typeID);
										}
										if (ORK.ConsoleSettings.useCombatantConsoles)
										{
												combatant.Console.AddLine(t, this.typeID);
										}
								}
						}
				}
				#endregion
		}
}
