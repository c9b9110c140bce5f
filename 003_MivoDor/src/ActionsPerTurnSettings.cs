namespace MivoDor
{
	/// <summary>
	/// How many actions a combatant can use in its turn and what actions cost.
	/// </summary>
	public class ActionsPerTurnSettings : BaseData
	{
		/// <summary>
		/// The actions per turn of a combatant.
		/// </summary>
		[ORKEditorHelp("Actions Per Turn", "The number of actions a combatant can use in a turn.", "")]
		public FloatValue actionsPerTurn = new FloatValue(1);

		/// <summary>
		/// Abilities use their own default action cost.
		/// </summary>
		[ORKEditorHelp("Own Ability Cost", "Abilities use a different default action cost than other actions.", "")]
		public bool ownAbilityCost = false;

		/// <summary>
		/// The default action cost of abilities.
		/// </summary>
		[ORKEditorLayout("ownAbilityCost", true, endCheckGroup = true)]
		public ActionCost defaultAbilityCostSetting = new ActionCost();

		/// <summary>
		/// The default action cost of actions.
		/// </summary>
		public ActionCost defaultActionCostSetting = new ActionCost();

		/// <summary>
		/// A combatant's turn lasts its action time.
		/// </summary>
		[ORKEditorHelp("Use Action Time", "A combatant has a time to choose and use its actions in a turn, " +
			"the turn ends when the time is up.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useActionTime = false;

		/// <summary>
		/// The action time of a combatant's turn.
		/// </summary>
		[ORKEditorHelp("Action Time (s)", "The time in seconds a combatant has in a turn.", "")]
		[ORKEditorLayout("useActionTime", true, endCheckGroup = true)]
		public FloatValue actionTime = new FloatValue(10);

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public ActionsPerTurnSettings()
		{
		}

		/// <summary>
		/// Gets the actions per turn of a combatant.
		/// </summary>
		/// <returns>The actions per turn.</returns>
		/// <param name="combatant">The combatant.</param>
		public float GetActionsPerTurn(Combatant combatant)
		{
			return this.actionsPerTurn.GetValue(combatant, combatant, null, null);
		}

		/// <summary>
		/// Gets the action time of a combatant's turn.
		/// </summary>
		/// <returns>The action time, 0 if the turn has no action time.</returns>
		/// <param name="combatant">The combatant.</param>
		public float GetActionTime(Combatant combatant)
		{
			return this.useActionTime ? this.actionTime.GetValue(combatant, combatant, null, null) : 0;
		}
	}
}
