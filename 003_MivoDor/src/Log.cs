/*
 * Holds the data of one log: its log type, its portraits and optional console texts for learning
 * and forgetting it. The name it shows does not come from the stored name. GetName and GetContent
 * both ask ORK.Game.Logs for the log title by realID, while GetBaseName still returns the name
 * held by the base class. Type and portrait lookups work like those of areas, but type lookups go
 * to ORK.LogTypes.
 */
using System;
using System.Linq;
using UnityEngine;
using MivoDor;

namespace MivoDor
{
	[Serializable]
	public class Log : BaseLanguageData, IContent, IContentSimple, IPortraitContent
	{
		public Log()
		{}

		public Log(string name) : base(name)
		{}
		
		[ORKEditorHelp(
			"Log Type",
			"Select the type of this log.",
			""
			)]
		public int logTypeID = 0;

		[ORKEditorHelp(
			"Invert Text Order",
			"The log texts of this log will be displayed in inverted order (i.e. from high index to low index).\nIf disabled, the texts will be displayed in normal order (i.e. from low index to high index).",
			"")]
		[ORKEditorInfo(endFoldout = true)]
		public bool invertTextOrder = false;
		
		[ORKEditorInfo(
			"Portraits",
			"The log can display a portrait in menus when it's selected.",
			"",
			endFoldout = true)]
		[ORKEditorArray(
			false, "Add Portrait", "Adds a portrait.", "",
			"Remove", "Removes this portrait.", "",
			foldout = true, foldoutText = new string[] {"Portrait", "Define the portrait that will be used.", ""},
			isMove = true, isCopy = true)]
		public TypeImagePortrait[] portrait = new TypeImagePortrait[0];

		[ORKEditorInfo(
			"Console Texts",
			"A log can override the default console texts.",
			"")]
		[ORKEditorHelp(
			"Own Learning Text",
			"This log overrides the default console learning text.",
			"")]
		public bool ownConsoleLearning = false;
		
		[ORKEditorLayout("ownConsoleLearning", true, endCheckGroup = true, autoInit = true)]
		[ORKEditorInfo(
			"Learning Text",
			"The text displayed for learning this log.",
			"",
			endFoldout = true)]
		public ConsoleTextLearning consoleLearning;

		[ORKEditorHelp(
			"Own Forgetting Text",
			"This log overrides the default console forgetting text.",
			"")]
		[ORKEditorInfo(
			separator = true)]
		public bool ownConsoleForgetting = false;
		
		[ORKEditorLayout("ownConsoleForgetting", true, endCheckGroup = true, autoInit = true)]
		[ORKEditorInfo(
			"Forgetting Text",
			"The text displayed for forgetting this log.",
			"",
			endFoldout = true, endFolds = 2)]
		public ConsoleTextLearning consoleForgetting;

		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// A bool "usePortrait" in the data makes TypeImagePortrait.UpgradeData build the
			// portrait array from that data. The result replaces whatever the array held before.
			if (data.Contains<bool>("usePortrait"))
			{
				this.portrait = TypeImagePortrait.UpgradeData(data, "usePortrait", "portrait");
			}
		}

		/// <summary>
		/// Gets the name of the log.
		/// </summary>
		/// <returns>The name.</returns>
		public override string GetName()
        {
			// GetLogTitle receives the realID, not the stored name, so this result can differ from
			// GetBaseName.
			return ORK.Game.Logs.GetLogTitle(this.realID);
        }

		/// <summary>
		/// Gets the base name of the log.
		/// </summary>
		/// <returns>The base name.</returns>
		public virtual string GetBaseName()
		{
			// Calling base.GetName skips the override above and returns the name stored in the
			// base class.
			return base.GetName();
		}

		public override string GetIconTextCode()
		{
			return TextCode.LogIcon + this.realID + "#";
		}

		public override GUIContent GetContent()
		{
			// Everything else from the base content is kept; only its text is swapped for the log
			// title.
			GUIContent content = base.GetContent();
			content.text = ORK.Game.Logs.GetLogTitle(this.realID);
			return content;
		}

		public int TypeID
		{
			get
			{
				return this.logTypeID;
			}
		}

		public IContentSimple GetTypeContent()
		{
			// Logs are grouped by log types, not area types.
			return ORK.LogTypes.Get(this.logTypeID);
		}

		public string GetInfo(Combatant c)
		{
			// Logs add no combatant-specific info, so this is always empty.
			return "";
        }

		/// <summary>
		/// Gets the portrait, if it has one defined, of the log type provided.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="typeID">The requested log type for getting the portrait.</param>
		public IPortrait GetPortrait(int typeID)
		{
			return TypeImagePortrait.GetPortrait(typeID, this.portrait);
		}
	}
}
