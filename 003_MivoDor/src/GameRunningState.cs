namespace MivoDor
{
	/// <summary>
	/// Required game states, including whether the game is running.
	/// </summary>
	public class GameRunningState : GameState
	{
		[ORKEditorHelp("Game Running", "Check if the game is running (i.e. a game was started or loaded).", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75)]
		public Consider gameRunning = Consider.Ignore;

		/// <summary>
		/// Creates the game state check.
		/// </summary>
		public GameRunningState()
		{
		}

		/// <summary>
		/// Creates the game state check with the player control check set.
		/// </summary>
		/// <param name="playerControlBlocked">The player control blocked check.</param>
		public GameRunningState(Consider playerControlBlocked) : base(playerControlBlocked)
		{
		}

		/// <summary>
		/// Checks the game states.
		/// </summary>
		/// <returns><c>true</c> if all checks are valid.</returns>
		public override bool Check()
		{
			return GameState.Check(this.gameRunning, ORK.Game.Running) && base.Check();
		}
	}
}
