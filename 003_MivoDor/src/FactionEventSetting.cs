namespace MivoDor
{
	/// <summary>
	/// Game events separated by player group, ally and enemy combatants. The combatant is used
	/// as starting object.
	/// </summary>
	public class FactionEventSetting : BaseData
	{
		/// <summary>
		/// The event used for player group combatants.
		/// </summary>
		[ORKEditorHelp("Player Group Event", "Select the game event used for combatants of the player group.", "")]
		public AssetSource<ORKGameEvent> playerEvent = new AssetSource<ORKGameEvent>();

		/// <summary>
		/// The event used for allies of the player group.
		/// </summary>
		[ORKEditorHelp("Ally Event", "Select the game event used for allies of the player group.", "")]
		public AssetSource<ORKGameEvent> allyEvent = new AssetSource<ORKGameEvent>();

		/// <summary>
		/// The event used for enemies of the player group.
		/// </summary>
		[ORKEditorHelp("Enemy Event", "Select the game event used for enemies of the player group.", "")]
		public AssetSource<ORKGameEvent> enemyEvent = new AssetSource<ORKGameEvent>();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.FactionEventSetting"/> class.
		/// </summary>
		public FactionEventSetting()
		{
		}

		/// <summary>
		/// Gets the event for the combatant: player group, enemy of the player group or ally.
		/// </summary>
		/// <returns>The event, or null.</returns>
		/// <param name="combatant">Combatant.</param>
		public ORKGameEvent GetEvent(Combatant combatant)
		{
			if(combatant == null)
			{
				return null;
			}
			else if(combatant.Group == ORK.Game.ActiveGroup)
			{
				return this.playerEvent;
			}
			else if(combatant.IsEnemy(ORK.Game.ActiveGroup.Leader))
			{
				return this.enemyEvent;
			}
			return this.allyEvent;
		}

		/// <summary>
		/// Determines whether there is an event for the combatant.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public bool HasEvent(Combatant combatant)
		{
			return this.GetEvent(combatant) != null;
		}

		/// <summary>
		/// Starts the combatant's event with the combatant as starting object.
		/// </summary>
		/// <returns><c>true</c> if an event was started.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="finished">Called when the event finished.</param>
		public bool StartEvent(Combatant combatant, Notify finished)
		{
			ORKGameEvent gameEvent = this.GetEvent(combatant);
			if(gameEvent != null)
			{
				ORK.GameEventTicker.StartEvent(gameEvent, combatant, combatant, null, null, false, finished);
				return true;
			}
			return false;
		}
	}
}
