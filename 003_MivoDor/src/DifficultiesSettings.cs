namespace MivoDor
{
	/// <summary>
	/// The difficulties of the project.
	/// </summary>
	public class DifficultiesSettings : BaseLanguageSettings<Difficulty>
	{
		/// <summary>
		/// Loads the entries from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public DifficultiesSettings(ORKProjectAsset project) : base()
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
				return "difficulties";
			}
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.Difficulties;
			}
		}

		/// <summary>
		/// Gets the time factor of the game's difficulty.
		/// </summary>
		public float GetTimeFactor()
		{
			return this.Get(ORK.Game.Difficulty).timeFactor;
		}

		/// <summary>
		/// Gets the movement speed factor of the game's difficulty.
		/// </summary>
		public float GetMovementFactor()
		{
			return this.Get(ORK.Game.Difficulty).movementFactor;
		}

		/// <summary>
		/// Gets the battle time factor of the game's difficulty.
		/// </summary>
		public float GetBattleFactor()
		{
			return this.Get(ORK.Game.Difficulty).battleFactor;
		}

		/// <summary>
		/// Gets the animation speed factor of the game's difficulty.
		/// </summary>
		public float GetAnimationFactor()
		{
			return this.Get(ORK.Game.Difficulty).animationFactor;
		}
	}
}
