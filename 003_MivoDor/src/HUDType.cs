namespace MivoDor
{
	/// <summary>
	/// The type of a HUD.
	/// </summary>
	public enum HUDType { Combatant, Information, Interaction, Tooltip, Console, Navigation, Control, Quest, Timebar, TurnOrder, LatestTurn, Object }
}
