namespace MivoDor
{
	/// <summary>
	/// Cursor settings.
	/// </summary>
	public class CursorSettings : BaseSettings
	{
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
	}
}
