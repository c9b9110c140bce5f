/*
 * Event step that compares the remaining length of the current action's grid path against a
 * configurable value check, then branches to success or failure. With no battle event, action or
 * path, it fails.
 */
using System;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Check Grid Path Length", "Checks the remaining length of a move action's grid path.\n" +
		"If the check is valid, 'Success' will be executed, otherwise 'Failed'.", "")]
	[ORKEventStep(typeof(MivoDor.Events.BattleEvent))]
	[ORKNodeInfo("Battle/Grid Path", "Check/Battle")]
	public class HasGridPathLeftStep : BaseEventCheckStep
	{
		public EventValueCheck check = new EventValueCheck();

		/// <summary>
		/// After the base data is loaded, the check is given the data with the keys "check",
		/// "checkValue" and "checkValue2" so it can set up its values from them.
		/// </summary>
		public override void SetData(MivoDor.DataObject data)
		{
			base.SetData(data);

			this.check.UpgradeEventFloat(data, "check", "checkValue", "checkValue2");
		}

		/// <summary>
		/// Executes the step.
		/// </summary>
		/// <param name="baseEvent">Used event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			bool valid = false;
			if (baseEvent is BattleEvent)
			{
				BattleEvent battleEvent = baseEvent as BattleEvent;
				if (battleEvent.Action != null && battleEvent.Action.GridPath != null)
				{
					// The event is passed along with the length, so the compared values can come
					// from the event's own data.
					if (this.check.Check(battleEvent.Action.GridPath.GetRemainingPathLength(), baseEvent))
					{
						valid = true;
					}
				}
			}
			if (valid)
			{
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}

		public override string GetNodeDetails()
		{
			return this.check.GetInfoText();
		}
	}
}
