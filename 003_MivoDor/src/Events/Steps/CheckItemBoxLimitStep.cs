/*
 * Check step that reads the space limit of an item box found by ID in the current scene. It
 * branches to the success path when the configured value check passes, and to the fail path
 * otherwise.
 */
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Check Item Box Limit", "Checks the space limit of an item box.\n" +
	               "If the check is valid, 'Success' will be executed, otherwise 'Failed'.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Item Box", "Check/Inventory")]
	public class CheckItemBoxLimitStep : BaseEventCheckStep
	{
		[ORKEditorInfo(labelText = "Box ID")]
		public EventString boxID = new EventString();

		[ORKEditorInfo(separator = true, labelText = "Space Limit Check")]
		public EventValueCheck check = new EventValueCheck();


		public CheckItemBoxLimitStep()
		{
		}


		public override void Execute(BaseEvent baseEvent)
		{
			var itemBox = ORK.Game.Scene.GetItemBox(this.boxID.GetValue(baseEvent));

			// A missing box takes the fail path without running the check. The early return keeps
			// the fail branch from also firing after a success.
			if (itemBox != null && this.check.Check(itemBox.SpaceLimit, baseEvent))
			{
				baseEvent.StepFinished(next);
				return;
			}

			// fail
			baseEvent.StepFinished(nextFail);
		}

		public override string GetNodeDetails()
		{
			return this.boxID.GetInfoText() + ": " +
				this.check.GetInfoText();
		}

	}
}
