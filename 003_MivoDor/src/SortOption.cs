/*
 * Describes one selectable sorting option with a name and description per language; a custom
 * sorter is used only when isDefault is off.
 */
using System;
using UnityEngine;

namespace MivoDor
{
	public class SortOption : BaseData
	{
		/// <summary>
		/// Edited only while isDefault is false; with default sorting it may stay unset.
		/// </summary>
		[ORKEditorLayout ("isDefault", false, endCheckGroup=true, autoInit=true)]
		public AdvancedContentSorter sorter;

		[ORKEditorHelp ("Name", "The name of this sorting option.", "")]
		[ORKEditorInfo (expandWidth=true)]
		[ORKEditorArray (ORKDataType.Language)]
		public string[] name = ArrayHelper.CreateArray<string> (ORK.Languages.Count, "Default");

		[ORKEditorHelp ("Description", "The description of this sorting option.", "")]
		[ORKEditorInfo (expandWidth=true, isTextArea=true)]
		[ORKEditorArray (ORKDataType.Language)]
		public string[] description = ArrayHelper.CreateArray<string> (ORK.Languages.Count, "");

		[ORKEditorHelp ("Default Sorting", "Uses the default sorting settings.", "")]
		[ORKEditorInfo (separator=true)]
		public bool isDefault = true;
	}
}
