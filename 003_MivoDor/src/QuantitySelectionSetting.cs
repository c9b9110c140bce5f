using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// A quantity selection: the box choosing the quantity of an exchange.
	/// </summary>
	public class QuantitySelectionSetting : BaseIndexData
	{
		[ORKEditorHelp("Name", "The name of the quantity selection.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string name = "";

		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the quantity selection.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		public int guiBoxID = 0;

		[ORKEditorHelp("Title", "The title of the box.\n%n = name of the item", "")]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] title = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%n");

		[ORKEditorHelp("Text", "The text of the box.\n%n = name of the item, %qm = maximum quantity", "")]
		[ORKEditorInfo(isTextArea = true)]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		[ORKEditorHelp("Field Name", "The name of the quantity field.", "")]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] fieldName = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "Quantity");

		[ORKEditorHelp("Start With Max", "The quantity starts at the maximum quantity.\n" +
			"If disabled, it starts at 1.", "")]
		public bool startMax = false;

		[ORKEditorInfo("Number Input", "The buttons or slider of the quantity field.", "", endFoldout = true)]
		public NumberInputSettings numberInput = new NumberInputSettings();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.QuantitySelectionSetting"/> class.
		/// </summary>
		public QuantitySelectionSetting()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.QuantitySelectionSetting"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		public QuantitySelectionSetting(string name)
		{
			this.name = name;
		}
	}
}
