using MivoDor;
using MivoDor.AI;

namespace MivoDor.AI.Steps
{
	/// <summary>
	/// Node: Does the escape action.
	/// </summary>
	[ORKEditorHelp("Escape", "The combatant uses the escape command.\nIf the action can't "
		+ "be performed, 'Next' is executed.", "")]
	[ORKNodeInfo("Action")]
	public class EscapeStep : BaseAIActionStep
	{
		[ORKEditorHelp("End Phase", "The phase of the combatant's faction will end after "
			+ "this action - combatants who didn't chose an action yet will not be able "
			+ "to do so.\nOnly used in 'Phase' battles.", "")]
		public bool endPhase = false;
		[ORKEditorHelp("Block Battle Camera", "Block battle camera changes for this action."
			+ "\nThe battle camera settings can be found in 'Battle System > Battle Settings'.", "")]
		public bool blockBattleCamera = false;


		/// <summary>
		/// Creates the action.
		/// </summary>
		/// <param name="currentStep">The current AI step. Set -1 to end the AI or a AI step index.</param>
		/// <param name="call">The AI call.</param>
		/// <returns>The action to be used by the AI.</returns>
		public override BaseAction Execute(ref int currentStep,
			MivoDor.AI.BattleAICall call)
		{
			BaseAction action = null;
			if (!call.user.Status.Effects.BlockEscape)
			{
				action = new EscapeAction(call.user);
			}

			// Action is still null here when escape is blocked, and it is also cleared if the AI
			// may not use it.
			if (!call.user.AI.CanUseAction(action))
			{
				action = null;
			}
			// In active time battles the escape is dropped if its cost would overfill the action
			// bar, e.g. used 80 plus cost 30 exceeds a maximum of 100.
			if (action != null
				&& ORK.Battle.IsActiveTime() && call.user.Battle.UsedActionBar
				+ action.ActionCost > ORK.Battle.SystemSettings.activeTime.maxTimebar)
			{
				action = null;
			}

			if (action != null)
			{
				action.endPhaseFlag = endPhase;
				action.blockBattleCamera = blockBattleCamera;
			}

			// A null action here means escaping was not possible.
			return this.IsCanUseCheck(action, ref currentStep);
		}

		public override string GetNodeDetails()
		{
			return this.endPhase ? "Ends Phase" : "";
		}
	}
}
