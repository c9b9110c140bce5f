/*
 * Holds the editor settings of a status HUD element: which status value or attribute it shows,
 * whether it shows one entry or a list, how list entries are spaced and sized, and whether values
 * appear as text, as a bar, or both. Each flag field decides, through the layout attributes,
 * whether its dependent field is edited.
 */
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// The values a status HUD element shows: one value or a list of values, as text and bar.
	/// </summary>
	public class HUDStatusList : BaseData
	{
		[ORKEditorHelp("Status Value", "Select the status value that is displayed.", "")]
		[ORKEditorInfo(ORKDataType.StatusValue)]
		public int statusID = 0;

		[ORKEditorHelp("List Values", "Select which values are listed:\n" +
			"- No: Only the selected value.\n- All: All values.", "")]
		public StatusValueListType listValues = StatusValueListType.No;

		[ORKEditorHelp("Attribute", "The attack attribute ('Attribute' elements) or defence attribute " +
			"('Defend' and 'Resistance' elements) that is displayed.", "")]
		public int attributeID = 0;

		[ORKEditorHelp("List", "A list of values is displayed (all sub-attributes of the attribute, " +
			"or all defence attributes for 'Resistance' elements).", "")]
		public bool list = false;

		/// <summary>
		/// Only edited while list is false, because a list shows all sub-attributes instead of
		/// picking one.
		/// </summary>
		[ORKEditorHelp("Sub-Attribute", "The sub-attribute that is displayed when no list is displayed.", "")]
		[ORKEditorLayout("list", false, endCheckGroup = true)]
		public int subID = 0;

		[ORKEditorHelp("Only One", "Only one entry is displayed.", "")]
		public bool one = false;

		[ORKEditorHelp("List Offset", "The offset between list entries.", "")]
		public Vector2 off = new Vector2(0, 25);

		[ORKEditorHelp("Spacing", "The space between list entries.", "")]
		public Vector2 spacing = new Vector2(5, 5);

		[ORKEditorHelp("Set Size", "List entries use a defined size.", "")]
		public bool setSize = false;

		/// <summary>
		/// Used only when setSize is true; the default is 100 by 25.
		/// </summary>
		[ORKEditorHelp("Size", "The size of list entries.", "")]
		[ORKEditorLayout("setSize", true, endCheckGroup = true)]
		public Vector2 size = new Vector2(100, 25);

		[ORKEditorHelp("Set Cell Size", "List cells use a defined size.", "")]
		public bool setCellSize = false;

		/// <summary>
		/// Used only when setCellSize is true; the default is 32 by 32.
		/// </summary>
		[ORKEditorHelp("Cell Size", "The size of list cells.", "")]
		[ORKEditorLayout("setCellSize", true, endCheckGroup = true)]
		public Vector2 cellSize = new Vector2(32, 32);

		[ORKEditorHelp("Use Bar", "The value is displayed as a bar.", "")]
		public bool useBar = false;

		/// <summary>
		/// Has no initializer, so when useBar is false it may stay null; it is edited only when
		/// useBar is true.
		/// </summary>
		[ORKEditorLayout("useBar", true, endCheckGroup = true, autoInit = true)]
		public ValueBar bar;

		/// <summary>
		/// With the default template, a value named HP at 50 gives "HP: 50", since %n becomes the
		/// name and % the value.
		/// </summary>
		[ORKEditorInfo("Text", "The text of an entry.\n" +
			"%cn = combatant name, %n = name, % = value, %m = maximum value, %c = change value (preview)", "", endFoldout = true)]
		public StatusTextHUD text = new StatusTextHUD("%n: %");

		/// <summary>
		/// Starts empty, so effect cells have no labels until some are added.
		/// </summary>
		[ORKEditorArray(false, "Add Effect Label", "Adds a label to each status effect's cell ('Effect' elements).", "",
			"Remove", "Removes this label.", "", isMove = true, isCopy = true, foldout = true,
			foldoutText = new string[] {"Effect Label", "A text or bar of a status effect.", ""})]
		public StatusEffectLabel[] effectLabel = new StatusEffectLabel[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.HUDStatusList"/> class.
		/// </summary>
		public HUDStatusList()
		{
		}
	}
}
