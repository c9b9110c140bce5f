/*
 * Holds a console type's per-language texts placed before and after each console line, plus a name
 * from its base class, and builds the icon text code that refers to this type.
 */
using System;

namespace MivoDor
{
	/// <summary>
	/// Defines a console type.
	/// </summary>
	public class ConsoleType: BaseLanguageData
	{
		/// <summary>
		/// Each language has its own entry, sized to the language count at creation and empty by
		/// default.
		/// </summary>
		[ORKEditorHelp("Before Line Text", "Text added before each console line.\n" +
		               "This text will be added before the 'Before Line Text' of the console settings.", "")]
		[ORKEditorInfo("Before Line Text", "Text added before each console line.\n" +
			"This text will be added before the 'Before Line Text' of the console settings.", "",
		               endFoldout=true, isTextArea=true)]
		[ORKEditorArray(ORKDataType.TextAreaField, foldout=true, languageFoldout=true)]
		public string[] beforeLineText = ArrayHelper.CreateArray<string> (ORK.Languages.Count, "");

		[ORKEditorHelp("After Line Text", "Text added after each console line.\n" +
		               "This text will be added after the 'After Line Text' of the console settings.", "")]
		[ORKEditorInfo("After Line Text", "Text added after each console line.\n" +
			"This text will be added after the 'After Line Text' of the console settings.", "",
		               endFoldout=true, isTextArea=true)]
		[ORKEditorArray(ORKDataType.TextAreaField, foldout=true, languageFoldout=true)]
		public string[] afterLineText = ArrayHelper.CreateArray<string> (ORK.Languages.Count, "");

		public ConsoleType()
		{
		}

		public ConsoleType(string name) : base(name)
		{
		}
		
		/// <summary>
		/// Gets the id icon text code.
		/// </summary>
		/// <returns>The icon text code.</returns>
		public override string GetIconTextCode()
		{
			// Joins the console type icon prefix, this type's realID and a closing #; with realID
			// 3 the code is the prefix followed by "3#".
			return TextCode.ConsoleTypeIcon + this.realID + "#";
		}
		
	}
}
