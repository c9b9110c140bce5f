/*
 * Formats one language's text for an AI inventory-style change and adds it as a line to the global
 * game console. Print picks the text for the current language, fills the type placeholders and
 * then the AI's own placeholders, and sends the result with the configured console type. Nothing
 * happens when this text or the game console is disabled.
 */
using System;

namespace MivoDor
{
		public class ConsoleTextAI : BaseData
		{
				#region Fields

#pragma warning disable

				[ORKEditorHelp("Enabled", "Display this console text.", "")]
				public bool enabled = true;

				[ORKEditorHelp("Console Type", "Select the console type this text will be displayed in.", "")]
				[ORKEditorInfo(ORKDataType.ConsoleType)]
				[ORKEditorLayout("enabled", true)]
				public int typeID = 0;

				[ORKEditorHelp("Text", "The text used to display an inventory change.", "")]
				[ORKEditorInfo(isTextArea = true, separator = true, label = new string[]{ "%n = AI name, %sn = AI short name, %d = AI description, %i = AI icon, % = quantity",
						"%tn = AI type name, %tsn = AI type short name, %td = AI type description, %ti = AI type icon" })]
				[ORKEditorArray(ORKDataType.Text, foldout = true, languageFoldout = true)]
				[ORKEditorLayout(endCheckGroup = true)]
				public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

#pragma warning restore
		
				#endregion

				#region Constructors

				public ConsoleTextAI()
				{
				}
		
				public ConsoleTextAI(string text)
				{
						// Every language slot gets the same initial text, one entry per language
						// in ORK.Languages.
						this.text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, text);
				}

				#endregion
				
				#region Methods			

				public void Print(IShortcut shortcut, int quantity)
				{
						if (this.enabled)
						{
								if (ORK.Game.Console.Enabled)
								{
										IContentSimple type = shortcut.GetTypeContent();

										// Bare % is replaced last because it is the start of every
										// other placeholder, and replacing it first would break
										// them all. A missing type fills its four placeholders
										// with empty strings. For example, "%n x%" with quantity 3
										// becomes the shortcut's name, " x" and the formatted
										// quantity.
										ORK.Game.Console.AddLine(
												this.text[ORK.Game.Language]
												.Replace("%tn", (type != null) ? type.GetName() : "")
												.Replace("%tsn", (type != null) ? type.GetShortName() : "")
												.Replace("%td", (type != null) ? type.GetDescription() : "")
												.Replace("%ti", (type != null) ? type.GetIconTextCode() : "")
												.Replace("%n", shortcut.GetName())
												.Replace("%sn", shortcut.GetShortName())
												.Replace("%d", shortcut.GetDescription())
												.Replace("%i", shortcut.GetIconTextCode())
												.Replace("%", shortcut.FormatQuantity(quantity)), 
												this.typeID);
								}
						}
				}
				#endregion
		}
}
