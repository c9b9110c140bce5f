namespace MivoDor
{
	/// <summary>
	/// The field mode: how combatants act outside of battles.
	/// </summary>
	public class FieldModeSettings : BaseData
	{
		/// <summary>
		/// Combatants outside of battles move by their move AI.
		/// </summary>
		[ORKEditorHelp("Use Move AI", "Combatants that aren't in a battle move by their move AI.", "")]
		public bool useMoveAI = true;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public FieldModeSettings()
		{
		}
	}
}
