namespace MivoDor
{
	/// <summary>
	/// A game difficulty: factors for the game, movement, battle and animation speed.
	/// </summary>
	public class Difficulty : BaseLanguageData
	{
		/// <summary>
		/// The game time factor.
		/// </summary>
		[ORKEditorHelp("Time Factor", "The factor the game time is multiplied with.", "")]
		[ORKEditorInfo("Difficulty Settings", "Define the speed factors of this difficulty.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float timeFactor = 1;

		/// <summary>
		/// The movement speed factor.
		/// </summary>
		[ORKEditorHelp("Movement Factor", "The factor the movement speed is multiplied with.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float movementFactor = 1;

		/// <summary>
		/// The battle time factor.
		/// </summary>
		[ORKEditorHelp("Battle Factor", "The factor the battle time is multiplied with.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float battleFactor = 1;

		/// <summary>
		/// The animation speed factor.
		/// </summary>
		[ORKEditorHelp("Animation Factor", "The factor the animation speed is multiplied with.", "")]
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLimit(0.0f, false)]
		public float animationFactor = 1;

		/// <summary>
		/// Creates a difficulty.
		/// </summary>
		public Difficulty()
		{
		}

		/// <summary>
		/// Creates a difficulty with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public Difficulty(string name) : base(name)
		{
		}
	}
}
