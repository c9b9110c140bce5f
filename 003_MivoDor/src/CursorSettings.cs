namespace MivoDor
{
	/// <summary>
	/// Cursor settings.
	/// </summary>
	public class CursorSettings : BaseSettings
	{
		[ORKEditorInfo("Default Cursor", "The default mouse cursor.", "", endFoldout = true)]
		public CursorChange defaultCursor = new CursorChange();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.CursorSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public CursorSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				return "cursorSettings";
			}
		}

		/// <summary>
		/// Shows a cursor.
		/// </summary>
		/// <param name="type">The cursor.</param>
		public void ShowCursor(CursorType type)
		{
			this.defaultCursor.Show();
		}
	}
}
