namespace MivoDor
{
	/// <summary>
	/// The animation types of the project.
	/// </summary>
	public class AnimationTypesSettings : BaseLanguageSettings<MivoDor.Animations.AnimationType>
	{
		/// <summary>
		/// The animation type used when a combatant is revived.
		/// </summary>
		[ORKEditorHelp("Revive Animation Type", "Select the animation type used when a combatant is revived.", "")]
		[ORKEditorInfo(ORKDataType.AnimationTypes)]
		public int reviveID = 0;

		/// <summary>
		/// Loads the entries from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public AnimationTypesSettings(ORKProjectAsset project) : base()
		{
			this.LoadProject(project);
			BaseIndexData[] clb = this.data;
			this.SetRealIDs(clb);
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				return "animationTypes";
			}
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.AnimationTypes;
			}
		}
	}
}
