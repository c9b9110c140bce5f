namespace MivoDor
{
	/// <summary>
	/// Text code settings.
	/// </summary>
	public class TextCodeSettings : BaseSettings
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.TextCodeSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public TextCodeSettings(ORKProjectAsset project)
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
				return "textCodeSettings";
			}
		}
	}
}
