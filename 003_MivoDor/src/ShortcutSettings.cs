namespace MivoDor
{
	/// <summary>
	/// Shortcut settings.
	/// </summary>
	public class ShortcutSettings : BaseSettings
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ShortcutSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public ShortcutSettings(ORKProjectAsset project)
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
				return "shortcutSettings";
			}
		}
	}
}
