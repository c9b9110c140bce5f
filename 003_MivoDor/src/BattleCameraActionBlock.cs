namespace MivoDor
{
	/// <summary>
	/// Which kinds of actions don't move the battle camera.
	/// </summary>
	public class BattleCameraActionBlock : BaseData
	{
		/// <summary>
		/// Abilities don't move the camera.
		/// </summary>
		[ORKEditorHelp("Block Abilities", "Abilities don't move the battle camera.", "")]
		public bool blockAbilities = false;

		/// <summary>
		/// Items don't move the camera.
		/// </summary>
		[ORKEditorHelp("Block Items", "Items don't move the battle camera.", "")]
		public bool blockItems = false;

		/// <summary>
		/// Actions of the player group don't move the camera.
		/// </summary>
		[ORKEditorHelp("Block Player Actions", "Actions of the player group don't move the battle camera.", "")]
		public bool blockPlayer = false;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public BattleCameraActionBlock()
		{
		}

		/// <summary>
		/// Checks if an action doesn't move the camera.
		/// </summary>
		/// <returns><c>true</c> if the camera is blocked.</returns>
		/// <param name="action">The action.</param>
		public bool IsBlocked(BaseAction action)
		{
			return action != null &&
				((this.blockAbilities && action.IsType(ActionType.Ability)) ||
				(this.blockItems && action.IsType(ActionType.Item)) ||
				(this.blockPlayer && action.User != null && action.User.Group == ORK.Game.ActiveGroup));
		}
	}
}
