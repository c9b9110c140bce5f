/*
 * Event step that either restores the player groups' maximum battle reserve size from the game
 * settings or applies the chosen operator to the current size, then passes control to the next
 * step.
 */
using UnityEngine;
using MivoDor;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Change Max Battle Reserve", 
	               "Changes the maximum battle reserve size for player groups.\n" +
	               "The maximum battle reserve size can't be set to a value below 1.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Player Group", "Combatant/Player Group")]
	public class ChangeMaxBattleReserveStep : BaseEventStep 
	{

		[ORKEditorHelp("Reset", "Resets the maximum battle reserve size to the size defined in the game settings.", "")]
		public bool reset = false;

		[ORKEditorHelp("Operator", "Decides how the maximum battle reserve size will be changed.\n" +
		               "- Add: The value will be added to the size.\n" +
		               "- Sub: The value will be subtracted from the size.\n" +
		               "- Set: The size will be set to the value.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		[ORKEditorLayout("reset", false)]
		public SimpleOperator simpleOperator = SimpleOperator.Add;

		[ORKEditorInfo(separator = true, labelText = "Value")]
		[ORKEditorLayout(endCheckGroup = true)]
		public EventFloat value = new EventFloat();


		public override void Execute(BaseEvent baseEvent)
		{
			if (reset)
			{
				ORK.Battle.PlayerMaxBattleReserveSize = ORK.GameSettings.playerGroup.maxBattleReserve;
			}
			else
			{
				// The cast truncates toward zero, so an event value of 2.7 becomes 2 and -1.5
				// becomes -1.
				int val = (int)this.value.GetValue(baseEvent);
				int size = ORK.Battle.PlayerMaxBattleReserveSize;
				// The helper applies the operator to a local copy passed by ref, which is then
				// written back through the property.
				ValueHelper.UseSimpleOperator(ref size, val, this.simpleOperator);
				ORK.Battle.PlayerMaxBattleReserveSize = size;
			}

			// Reached from both branches, so the event always continues with the next step.
			baseEvent.StepFinished(this.next);
		}
		
		public override string GetNodeDetails()
		{
			return (this.reset ? "Reset" : this.simpleOperator + " " + this.value.GetInfoText());
		}
	}
}
