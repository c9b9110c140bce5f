/*
 * Applies the configured effects when a combatant reaches a new level. LevelUp runs them in a
 * fixed order: status effect changes, then an optional full recovery with optional revival, then
 * an optional game event started with the combatant. SetData loads the fields and lets the game
 * event asset source upgrade itself from an 'eventAsset' entry.
 */
namespace MivoDor
{
	/// <summary>
	/// Level up bonus.
	/// </summary>
	public class LevelUpBonus : BaseData
	{
		#region Variables

		//Recovery
		[ORKEditorHelp("Full Recovery", "All 'Consumable' type status values will be set to their maximum when reaching a new level.", "")]
		public bool recover = false;

		/// <summary>
		/// Only considered when recover is true; without it, a dead combatant is left dead.
		/// </summary>
		[ORKEditorInfo(indent = true)]
		[ORKEditorLayout("recover", true, endCheckGroup = true)]
		[ORKEditorHelp("Revive", "Revive a dead combatant.\nIf disabled, dead combatants will not recover.", "")]
		public bool revive = false;

		//Game Event
		[ORKEditorInfo(separator = true, labelText = "Start Game Event")]
		[ORKEditorHelp("Game Event", "Select the game event asset that will be used.\nThe game event will start after adding status value bonuses and learning abilities, using the combatant as starting object.", "")]
		public AssetSource<ORKGameEvent> gameEvent = new AssetSource<ORKGameEvent>();
		[ORKEditorLayout("gameEvent.HasAsset", true)]
		[ORKEditorHelp("Only Player Group", "The game event will only start if the combatant is a member of the player group.", "")]
		public bool onlyPlayerGroup = false;
		/// <summary>
		/// Only considered when onlyPlayerGroup is set; it then also requires the combatant to be
		/// the active group's leader.
		/// </summary>
		[ORKEditorLayout("onlyPlayerGroup", true, endCheckGroup = true, endGroups = 2)]
		[ORKEditorHelp("Only Player", "The game event will only start if the combatant is the player.", "")]
		public bool onlyPlayer = false;

		//Status Effect
		[ORKEditorArray(false, "Add Status Effect",
						"Add a status effect cast.\nThe status effect is added/removed when reaching a new level.", "",
						"Remove",
						"Remove this status effect cast.", "",
						foldout = true, foldoutText = new string[] {
			"Status Effect",
			"Define the status effect that will be added/removed when reaching a new level.",
			""
		})]
		public StatusEffectCast[] effect = new StatusEffectCast[0];

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.LevelUpBonus"/> class.
		/// </summary>
		public LevelUpBonus()
		{ }

		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			this.gameEvent.Upgrade(data, "eventAsset");
		}

		/// <summary>
		/// Levels up the combatant.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void LevelUp(Combatant combatant)
		{
			// status effects
			for (int i = 0; i < this.effect.Length; i++)
			{
				// Each cast is applied with the combatant as both user and target.
				this.effect[i].ChangeEffect(combatant, combatant, false, null, null, null, null);
			}

			// full recover
			if (this.recover)
			{
				// Status is reset first. A living combatant is then regenerated, while a dead one
				// is regenerated with the extra true argument only when revive is set.
				combatant.Status.ResetStatus();
				if (!combatant.Status.IsDead)
				{
					ORK.Access.Combatant.Regenerate(combatant);
				}
				else if (this.revive)
				{
					ORK.Access.Combatant.Regenerate(combatant, true);
				}
			}

			// start game event
			if (!this.onlyPlayerGroup
				|| (combatant.IsPlayerControlled() && (!this.onlyPlayer || combatant == ORK.Game.ActiveGroup.Leader)))
			{
				// The event starts when onlyPlayerGroup is false, or when the combatant is player
				// controlled and either onlyPlayer is false or it is the leader. The asset source
				// converts to ORKGameEvent, and a null result starts nothing.
				ORKGameEvent evt = this.gameEvent;
				if (evt != null)
				{
					ORK.GameEventTicker.StartEvent(evt, null, combatant);
				}
			}
		}
	}
}
