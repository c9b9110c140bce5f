namespace MivoDor
{
	/// <summary>
	/// Required game states, e.g. being in battle or player controls being blocked.
	/// </summary>
	public class GameState : BaseData
	{
		[ORKEditorHelp("Player Control Blocked", "Check if the player control is blocked.\n" +
			"- Yes: Must be blocked.\n- No: Mustn't be blocked.\n- Ignore: Not checked.", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75)]
		public Consider playerControlBlocked = Consider.Ignore;

		[ORKEditorHelp("In Battle", "Check if a battle is running.", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75)]
		public Consider inBattle = Consider.Ignore;

		[ORKEditorHelp("In Menu", "Check if a menu screen is open.", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75)]
		public Consider inMenu = Consider.Ignore;

		[ORKEditorHelp("In Shop", "Check if a shop is open.", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75)]
		public Consider inShop = Consider.Ignore;

		[ORKEditorHelp("In Event", "Check if an event is running.", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75)]
		public Consider inEvent = Consider.Ignore;

		[ORKEditorHelp("Paused", "Check if the game is paused.", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75)]
		public Consider paused = Consider.Ignore;

		/// <summary>
		/// Creates the game state check.
		/// </summary>
		public GameState()
		{
		}

		/// <summary>
		/// Creates the game state check with the player control check set.
		/// </summary>
		/// <param name="playerControlBlocked">The player control blocked check.</param>
		public GameState(Consider playerControlBlocked)
		{
			this.playerControlBlocked = playerControlBlocked;
		}

		/// <summary>
		/// Checks the game states.
		/// </summary>
		/// <returns><c>true</c> if all checks are valid.</returns>
		public virtual bool Check()
		{
			return GameState.Check(this.playerControlBlocked, ORK.Control.Blocked) &&
				GameState.Check(this.inBattle, ORK.Control.InBattle) &&
				GameState.Check(this.inMenu, ORK.Control.InMenu) &&
				GameState.Check(this.inShop, ORK.Control.InShop) &&
				GameState.Check(this.inEvent, ORK.Control.InEvent) &&
				GameState.Check(this.paused, ORK.Game.Paused);
		}

		/// <summary>
		/// Checks a state against a consider value.
		/// </summary>
		public static bool Check(Consider consider, bool state)
		{
			return Consider.Ignore == consider ||
				(Consider.Yes == consider && state) ||
				(Consider.No == consider && !state);
		}
	}
}
