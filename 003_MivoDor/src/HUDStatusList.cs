using UnityEngine;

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

		[ORKEditorHelp("List", "A list of values is displayed.", "")]
		public bool list = false;

		[ORKEditorHelp("Only One", "Only one entry is displayed.", "")]
		public bool one = false;

		[ORKEditorHelp("List Offset", "The offset between list entries.", "")]
		public Vector2 off = new Vector2(0, 25);

		[ORKEditorHelp("Spacing", "The space between list entries.", "")]
		public Vector2 spacing = new Vector2(5, 5);

		[ORKEditorHelp("Set Size", "List entries use a defined size.", "")]
		public bool setSize = false;

		[ORKEditorHelp("Size", "The size of list entries.", "")]
		[ORKEditorLayout("setSize", true, endCheckGroup = true)]
		public Vector2 size = new Vector2(100, 25);

		[ORKEditorHelp("Set Cell Size", "List cells use a defined size.", "")]
		public bool setCellSize = false;

		[ORKEditorHelp("Cell Size", "The size of list cells.", "")]
		[ORKEditorLayout("setCellSize", true, endCheckGroup = true)]
		public Vector2 cellSize = new Vector2(32, 32);

		[ORKEditorHelp("Use Bar", "The value is displayed as a bar.", "")]
		public bool useBar = false;

		[ORKEditorLayout("useBar", true, endCheckGroup = true, autoInit = true)]
		public ValueBar bar;

		[ORKEditorInfo("Text", "The text of an entry.", "", endFoldout = true)]
		public StatusTextHUD text = new StatusTextHUD("%n: %");

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.HUDStatusList"/> class.
		/// </summary>
		public HUDStatusList()
		{
		}
	}
}
