/*
 * Describes one entry of a log: which log it belongs to through logID, per-language text, an
 * optional replacement title, portraits and console texts. GetContent and GetTitle write into
 * strings the caller passes by reference. Applying several log texts to the same pair of strings
 * in turn therefore builds up the log. Each text either appends or, with replaceTexts, discards
 * what came before, and each may set the title.
 */
using System;
using UnityEngine;
using MivoDor;

namespace MivoDor
{
	[Serializable]
	public class LogText : BaseIndexData, IPortraitContent
	{
		[ORKEditorInfo(
			"Base Settings",
			"Set the name and base settings of this log text.",
			"",
			expandWidth = true)]
		[ORKEditorHelp(
			"Name",
			"The name of the log text.",
			"")]
		public string name = "";

		[ORKEditorHelp(
			"Log",
			"Select the log this log text belongs to.",
			"")]
		public int logID = 0;

		[ORKEditorHelp(
			"Replace Texts",
			"This log text replaces previous log texts of the selected log (i.e. log texts with a lower index than this one).\nIf disabled, the log text will be displayed after the previous log text of the selected log.",
			"")]
		public bool replaceTexts = false;

		[ORKEditorInfo(expandWidth = true, endFoldout = true)]
		[ORKEditorHelp(
			"Title",
			"The new title of the log.",
			"")]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] title;
		
		[ORKEditorInfo(
			separator = true,
			labelText = "Title Settings")]
		[ORKEditorHelp(
			"Override Title",
			"Override the title of the log.",
			"")]
		public bool useTitle = false;
		
		[ORKEditorInfo(
			"Portraits",
			"The log text can optionally override the log's portraits.\nAdd portraits for the portrait types you want ot override.",
			"",
			endFoldout = true)]
		[ORKEditorArray(
			false, "Add Portrait", "Adds a portrait.", "",
			"Remove", "Removes this portrait.", "",
			foldout = true, foldoutText = new string[] {"Portrait", "Define the portrait that will be used.", ""},
			isMove = true, isCopy = true)]
		public TypeImagePortrait[] portrait = new TypeImagePortrait[0];

		[ORKEditorHelp(
			"Text", "Define the text of this log text.", "")]
		[ORKEditorArray(
			ORKDataType.String,
			foldout = true, languageFoldout = true)]
		[ORKEditorInfo("Text", "Define the text of this log text.", "",
		               endFoldout = true, isTextArea = true)]
		public string[] text;

		[ORKEditorInfo("Console Texts",
		               "A log text can override the default console texts.",
		               "")]
		[ORKEditorHelp(
			"Own Learning Text",
			"This log text overrides the default console learning update text.",
			"")]
		public bool ownConsoleLearning = false;
		
		[ORKEditorLayout("ownConsoleLearning", true, endCheckGroup = true, autoInit = true)]
		[ORKEditorInfo(
			"Learning Update Text",
			"The text displayed for learning this log text (i.e. updating this log text's log).",
			"", endFoldout = true)]
		public ConsoleTextLearning consoleLearning;

		[ORKEditorHelp(
			"Own Forgetting Text",
			"This log overrides the default console forgetting update text.",
			"")]
		[ORKEditorInfo(
			separator = true)]
		public bool ownConsoleForgetting = false;
		
		[ORKEditorLayout("ownConsoleForgetting", true, endCheckGroup = true, autoInit = true)]
		[ORKEditorInfo(
			"Forgetting Update Text",
			"The text displayed for forgetting this log text (i.e. updating this log text's log.",
			"", endFoldout = true, endFolds = 2)]
		public ConsoleTextLearning consoleForgetting;

		public LogText()
		{
			this.text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		}
		
		public LogText(string name)
		{
			this.text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");
			this.name = name;
		}

		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			// Uses the same conversion as Log: a bool "usePortrait" triggers
			// TypeImagePortrait.UpgradeData, which replaces the portrait array.
			if (data.Contains<bool>("usePortrait"))
			{
				this.portrait = TypeImagePortrait.UpgradeData(data, "usePortrait", "portrait");
			}
		}

		/// <summary>
		/// Sets the new log title, if defined.
		/// </summary>
		/// <param name="title">Log title.</param>
		public void GetTitle(ref string title)
		{
			// With useTitle off the ref is left untouched, so the caller's current title passes
			// through unchanged.
			if (this.useTitle == true)
			{
				title = this.title[ORK.Game.Language];
			}
		}

		/// <summary>
		/// Sets the log title and content.
		/// </summary>
		/// <param name="logTitle">Log title.</param>
		/// <param name="logContent">Log content.</param>
		public void GetContent(ref string logTitle, ref string logContent)
		{
			// The title is set independently of replaceTexts, so a log text can change the title
			// while still appending its text.
			if (this.useTitle == true)
			{
				logTitle = this.title[ORK.Game.Language];
			}

			// Replacing drops all earlier content. Otherwise the text is appended directly with no
			// separator, so "A" followed by "B" gives "AB".
			if (this.replaceTexts == true)
			{
				logContent = this.text[ORK.Game.Language];
			}
			else
			{
				logContent = logContent + this.text[ORK.Game.Language];
			}
		}

		//////////////////////////////Interfaces Functions///////////////////////
		/// <summary>
		/// Gets the portrait, if it has one defined, of the log type provided.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="typeID">The requested log type for getting the portrait.</param>
		public IPortrait GetPortrait(int typeID)
		{
			// Only this log text's own portraits are passed; the log's portraits are not consulted
			// here.
			return TypeImagePortrait.GetPortrait(typeID, portrait);
		}
	}
}
