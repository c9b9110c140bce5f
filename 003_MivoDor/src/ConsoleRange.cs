namespace MivoDor
{
	/// <summary>
	/// Limits console texts to combatants near the player.
	/// </summary>
	public class ConsoleRange : BaseData
	{
		[ORKEditorHelp("Use Range", "Only texts of combatants within range of the player are displayed.\n" +
			"The player's own texts are always displayed.", "")]
		public bool useRange = false;

		[ORKEditorLayout("useRange", true, endCheckGroup = true, autoInit = true)]
		public Range range;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ConsoleRange"/> class.
		/// </summary>
		public ConsoleRange()
		{
		}

		/// <summary>
		/// Whether a combatant's texts are displayed.
		/// </summary>
		/// <returns><c>true</c> if in range.</returns>
		/// <param name="user">The combatant.</param>
		public bool InRange(Combatant user)
		{
			if(!this.useRange || user == null)
			{
				return true;
			}
			Combatant player = ORK.Game.ActiveGroup.Leader;
			return player == null || player == user || this.range.InRange(player, user);
		}
	}
}
