
namespace MivoDor
{
	/// <summary>
	/// Header texts for component list style and event box.
	/// </summary>
	public class HeaderTexts : BaseData
	{
		#region Public Variables

		/// <summary>
		/// The header text to display above the content list.
		/// </summary>
		[ORKEditorHelp("Content Text", "The header text displayed above the content of the choices.", "")]
		[ORKEditorInfo("Content Text", "The header text displayed above the content of the choices.", "", endFoldout = true, isTextArea = true)]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorLayout("useHeaders", true, autoInit = true, autoLangSize = true)]
		public string[] content;
		/// <summary>
		/// The header text to display above the info list.
		/// </summary>
		[ORKEditorHelp("Info Text", "The header text displayed above the info of the choices.", "")]
		[ORKEditorInfo("Info Text", "The header text displayed above the info of the choices.", "", endFoldout = true, isTextArea = true)]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] info;
	
		/// <summary>
		/// If true, the headers are displayed.
		/// </summary>
		[ORKEditorHelp("Use Headers", "Display header texts above the choices.\n" +
		                              "The used GUI box must also have headers enabled.", "")]
		public bool useHeaders = false;

		#endregion

		#region Constructors

		public HeaderTexts()
		{}

		#endregion
		
		#region Public Methods

		/// <summary>
		/// Returns null when headers are off, so callers must treat null as "no header" rather than
		/// empty texts.
		/// </summary>
		public HeaderContent GetContent()
		{
			// The arrays are only read when headers are on, so unused arrays are never indexed.
			if(this.useHeaders)
			{
				// ORK.Game.Language indexes every array directly, so each must hold one entry per
				// language; a shorter array throws IndexOutOfRangeException.
				return new HeaderContent(this.content[ORK.Game.Language], this.info[ORK.Game.Language]);
			}
			return null;
		}

		#endregion
	}

	/// <summary>
	/// Header texts for an item list with the title text.
	/// </summary>
	public class FullHeaderTexts : BaseData
	{
		#region Public Variables

		/// <summary>
		/// The header text to display above the title list.
		/// </summary>
		[ORKEditorHelp("Title Text", "The header text displayed above the title of the choices.", "")]
		[ORKEditorInfo("Title Text", "The header text displayed above the title of the choices.", "", endFoldout = true, isTextArea = true)]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorLayout("useHeaders", true, autoInit = true, autoLangSize = true)]
		public string[] title;
		/// <summary>
		/// The header text to display above the content list.
		/// </summary>
		[ORKEditorHelp("Content Text", "The header text displayed above the content of the choices.", "")]
		[ORKEditorInfo("Content Text", "The header text displayed above the content of the choices.", "", endFoldout = true, isTextArea = true)]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorLayout(autoInit = true, autoLangSize = true)]
		public string[] content;
		/// <summary>
		/// The header text to display above the info list.
		/// </summary>
		[ORKEditorHelp("Info Text", "The header text displayed above the info of the choices.", "")]
		[ORKEditorInfo("Info Text", "The header text displayed above the info of the choices.", "", endFoldout = true, isTextArea = true)]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] info;
		
		/// <summary>
		/// If true, the headers are displayed.
		/// </summary>
		[ORKEditorHelp("Use Headers", "Display header texts above the choices.\n" +
		                              "The used GUI box must also have headers enabled.", "")]
		public bool useHeaders = false;

		#endregion

		#region Constructors

		public FullHeaderTexts()
		{}
			
		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// Same rule as the two-part headers: returns null when useHeaders is false and never
		/// touches the arrays then.
		/// </summary>
		public HeaderContent GetContent()
		{
			if(this.useHeaders)
			{
				// Title, content and info all use the current language index, so all three arrays
				// must have a slot for every language.
				return new HeaderContent(this.title[ORK.Game.Language], this.content[ORK.Game.Language], this.info[ORK.Game.Language]);
			}
			return null;
		}
		
		#endregion
	}
}
