namespace MivoDor
{
	/// <summary>
	/// The music clips of the project.
	/// </summary>
	public class MusicClipsSettings : BaseLanguageSettings<MusicClip>
	{
		/// <summary>
		/// Creates the settings with the project's data.
		/// </summary>
		/// <param name="project">The project.</param>
		public MusicClipsSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
			this.SetRealIDs();
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "musicClips"; }
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get { return ORKDataType.MusicClips; }
		}
	}
}
