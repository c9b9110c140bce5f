namespace MivoDor
{
	/// <summary>
	/// Where combatants are placed in battle.
	/// </summary>
	public class BattleSpotsSettings : BaseSettings
	{
		/// <summary>
		/// The spots of the player group's battle members.
		/// </summary>
		[ORKEditorArray(foldout = true,
			foldoutText = new string[] {"Player Spots", "The battle spots of the player group.", ""})]
		public GroupSpots[] playerSpot = new GroupSpots[0];

		/// <summary>
		/// The spots of enemy combatants.
		/// </summary>
		[ORKEditorArray(foldout = true,
			foldoutText = new string[] {"Enemy Spots", "The battle spots of enemies.", ""})]
		public GroupSpots[] enemySpot = new GroupSpots[0];

		/// <summary>
		/// Combatants are rotated by the spot's Y rotation.
		/// </summary>
		[ORKEditorHelp("Use Y Rotation", "Combatants use the Y rotation of their battle spot.", "")]
		public bool useYRotation = true;

		/// <summary>
		/// Combatants are scaled by the spot's scale.
		/// </summary>
		[ORKEditorHelp("Use Scale", "Combatants use the scale of their battle spot.", "")]
		public bool useScale = false;

		/// <summary>
		/// Loads the settings from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public BattleSpotsSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "battleSpots"; }
		}
	}
}
