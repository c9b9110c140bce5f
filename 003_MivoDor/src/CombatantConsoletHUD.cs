/*
 * Displays a combatant's console text in a HUD element, showing either every console type or only
 * the chosen type IDs, with its own text layout settings. RegisterChanges attaches a callback to
 * the combatant console's Changed event so the owner can rebuild through CreateLabels.
 * UnregisterChanges must receive that same delegate to detach it.
 */
using System.Collections.Generic;

using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Combatant console HUD options.
	/// </summary>
	public class CombatantConsoletHUD : BaseData
	{
		//
		// Fields
		//

		/// <summary>
		/// Console type select
		/// </summary>
		[ORKEditorHelp("Console Type", "Select the console type that will be displayed in this HUD element.", "")]
		[ORKEditorInfo(dataType = ORKDataType.ConsoleType, noAutoAdd = true)]
		[ORKEditorArray(false, "Add Console Type", "Adds a console type that will be displayed in this HUD element.", "",
			"Remove", "Removes this console type.", "", noRemoveCount = 1, isHorizontal = true)]
		[ORKEditorLayout("allConsoleTypes", false, endCheckGroup = true, autoInit = true, autoSize = 1)]
		public int[] consoleTypeID = null;
		/// <summary>
		/// Gets a value indicating whether all lines are displayed.
		/// </summary>
		/// <value><c>true</c> if all lines; otherwise, <c>false</c>.</value>
		[ORKEditorHelp("All Console Types", "Display the text of all console types.\n" +
			"If disabled, you can select the console types that will be displayed.", "")]
		public bool allConsoleTypes = true;
		
		// console invert
		[ORKEditorHelp("Invert Console", "The displayed console lines will be inverted, i.e. the newest line is the first line." +
			"\nIf disabled, the newest line is the last line.", "")]
		public bool consoleInvert = false;
		
		/// <summary>
		/// Line spacing, alignment, vertical alignment and text format are passed unchanged to
		/// MultiContent when the labels are built.
		/// </summary>
		[ORKEditorHelp("Line Spacing", "The space between text lines.", "")]
		[ORKEditorInfo("Text Formatting",
			"Define the appearance of the text, e.g. alignment, text/shadow color, font size/style.", "")]
		public float lineSpacing = 10;
		/// <summary>
		/// Gets the text alignment.
		/// </summary>
		/// <value>The alignment.</value>
		[ORKEditorHelp("Text Alignment", "Select how the text will be aligned horizontally.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public TextAlignment alignment = TextAlignment.Left;
		/// <summary>
		/// Vertical alignment.
		/// </summary>
		[ORKEditorHelp("Line Alignment", "Select how text lines will be aligned vertically.\n" +
			"This is used to align text lines consisting of labels with different heights (e.g. text and icons).", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public VerticalTextAlignment vAlignment = VerticalTextAlignment.Bottom;
		/// <summary>
		/// Gets the text format setting.
		/// </summary>
		/// <value>The text format.</value>
		[ORKEditorInfo(separator = true, endFoldout = true)]
		public TextFormatSetting textFormat = TextFormatSetting.Default;
		
		//
		// Constructors
		//
		public CombatantConsoletHUD() : base()
		{
		}

		public void RegisterChanges(Combatant combatant, Notify notify)
		{
			// Each registration adds one subscription; pair it with UnregisterChanges using the
			// same delegate.
			combatant.Console.Changed += notify;
		}

		public void UnregisterChanges(Combatant combatant, Notify notify)
		{
			combatant.Console.Changed -= notify;
		}

		public void CreateLabels(GUIBox box, out List<MivoDor.UI.BaseLabel> label, Combatant combatant, Rect bounds)
		{
			string text = "";
			// consoleTypeID is only read when allConsoleTypes is off. The initial empty string is
			// always overwritten by one of the two branches.
			if (this.allConsoleTypes)
			{
				// Both GetLines overloads receive the same invert flag, so line order follows
				// consoleInvert either way.
				text = combatant.Console.GetLines(this.consoleInvert);
			}
			else
			{
				text = combatant.Console.GetLines(this.consoleTypeID, this.consoleInvert);
			}

			// The whole console text becomes one multi-line content with automatic height, laid
			// out in bounds. Its label list is handed back through the out parameter, replacing
			// whatever the caller passed in.
			label = new MivoDor.UI.MultiContent(text,
				null,
				null,
				bounds,
				this.lineSpacing,
				this.alignment,
				this.vAlignment,
				BoxHeightAdjustment.Auto,
				false,
				this.textFormat,
				box.IconSize
				).label;
		}
	}
}
