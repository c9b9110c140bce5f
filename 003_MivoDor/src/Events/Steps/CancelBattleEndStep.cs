/*
 * Event step, registered for battle events only, that asks the battle system to cancel a pending
 * battle end and then continues with the next step in the same call.
 */
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Cancels the end of the battle.
	/// </summary>
	[ORKEditorHelp("Cancel Battle End", "Cancels the end of the battle.\n" +
		"Only has an effect when used while the battle system waits for actions to finish" +
		" before ending the battle.\n" +
		"E.g. use this node if you replace a member of the player group in the combatant's death event " + 
		"to cancel an occuring game over and keep the battle going.", "")]
	[ORKEventStep(typeof(BattleEvent))]
	[ORKNodeInfo("Battle/Battle")]
	public class CancelBattleEndStep : BaseEventStep
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public CancelBattleEndStep() : base()
		{
		}
		
		
		public override void Execute (BaseEvent baseEvent)
		{
			// This step does not check the battle state first; whether the cancel has any effect
			// is left to the battle system.
			ORK.Battle.CancelBattleEnd();
			
			baseEvent.StepFinished(next);
		}
	}
}
