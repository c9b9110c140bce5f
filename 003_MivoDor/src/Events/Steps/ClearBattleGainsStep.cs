namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Clear battle gains step class.
	/// </summary>
	[ORKEditorHelp("Clear Battle Gains", "All gains of this battle (loot, experience) that haven't been collected will be removed.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Gains")]
	public class ClearBattleGainsStep : BaseEventStep
	{
		/// <summary>
		/// The three flags go to Loot.Clear in the order loot, experience, normal status values.
		/// With all of them off, nothing is cleared, but the step still finishes at once.
		/// </summary>
		[ORKEditorHelp("Clear Loot", "Remove all loot from the battle gains.", "")]
		public bool clearLoot = true;

		[ORKEditorHelp("Clear Experience", "Removes all experience from the battle gains.", "")]
		public bool clearExp = true;

		[ORKEditorHelp("Clear Normal SV", "Removes all normal status values from the battle gains.", "")]
		public bool clearNormalSV = true;

		/// <summary>
		/// Creates a new node.
		/// </summary>
		public ClearBattleGainsStep()
		{
		}

		/// <summary>
		/// Executes the node.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// clear loot
			ORK.Battle.Loot.Clear(
				this.clearLoot,
				this.clearExp,
				this.clearNormalSV);

			// finished
			baseEvent.StepFinished(this.next);
		}
	}
}
