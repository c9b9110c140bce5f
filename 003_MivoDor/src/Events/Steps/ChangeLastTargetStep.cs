/*
 * Lets an event change the list of last targets for each combatant that the user setting resolves
 * to, then passes control to the next step. Execute gets the users from the user setting and,
 * except for Clear, gets the targets from the target setting. Clear and Set empty each user's
 * list. Set and Add then append targets that are not already present, and Remove deletes the
 * listed ones. Null users are skipped. GetNodeDetails builds the node summary from the same two
 * settings and the change type.
 */
using System;
using System.Collections.Generic;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// An event step for changing the last targets of a combatant.
	/// </summary>
	[ORKNodeInfo("Battle/Combatant", "Combatant/Combatant")]
	[ORKEditorHelp("Change Last Target", "Changes the last targets of a combatant.\n" +
		"This can influence various things, e.g. AI target selection, etc.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	public class ChangeLastTargetStep : BaseEventStep
	{
		[ORKEditorInfo(
			separator = true,
			labelText = "Target Combatant",
			label = new string[] { "This combatant will be used to change the last targets of the user combatant." })]
		[ORKEditorLayout("changeType", ListChangeType.Clear,
			endCheckGroup = true,
			autoInit = true,
			elseCheckGroup = true)]
		public EventObjectSetting target;

		[ORKEditorHelp("Change Type",
			"Select how the last targets will be changed:\n" +
			"- Add: A combatants will be added to the last targets.\n" +
			"- Remove: The combatants will be removed from the last targets.\n" +
			"- Clear: The last targets will be cleared (i.e. all will be removed).\n" +
			"- Set: A combatant will be set as the last target, removing previous targets.", "")]
		public ListChangeType changeType = ListChangeType.Clear;

		[ORKEditorInfo(
			separator = true,
			labelText = "User Combatant",
			label = new string[] { "This combatant will change it's last targets." })]
		public EventObjectSetting user = new EventObjectSetting();

		public ChangeLastTargetStep()
		{
		}

		public override void Execute(BaseEvent baseEvent)
		{
			List<Combatant> users = this.user.GetCombatant(baseEvent);
			// Clear returns early, so the target setting is never read and may resolve to nothing.
			if (ListChangeType.Clear == this.changeType)
			{
				for (int i = 0, count = users.Count; i < count; i++)
				{
					if (users[i] != null)
					{
						users[i].Battle.LastTargets.Clear();
					}
				}
				baseEvent.StepFinished(this.next);
				return;
			}
			// Set empties each list first and then runs the same add loop as Add, so only the
			// resolved targets remain.
			if (ListChangeType.Set == changeType)
			{
				for (int i = 0, count = users.Count; i < count; i++)
				{
					if (users[i] != null)
					{
						users[i].Battle.LastTargets.Clear();
					}
				}
			}
			List<Combatant> targets = this.target.GetCombatant(baseEvent);
			for (int i = 0, count = users.Count; i < count; i++)
			{
				if (users[i] != null)
				{
					if (ListChangeType.Add == changeType || ListChangeType.Set == changeType)
					{
						for (int ta = 0, tcount = targets.Count; ta < tcount; ta++)
						{
							// The Contains check keeps each target at most once; for example, a
							// list of [A] with targets [A, B] becomes [A, B].
							if (!users[i].Battle.LastTargets.Contains(targets[ta]))
							{
								users[i].Battle.LastTargets.Add(targets[ta]);
							}
						}
					}
					else if (ListChangeType.Remove == changeType)
					{
						for (int ta = 0, tcount = targets.Count; ta < tcount; ta++)
						{
							if (users[i].Battle.LastTargets.Contains(targets[ta]))
							{
								users[i].Battle.LastTargets.Remove(targets[ta]);
							}
						}
					}
				}
			}
			// Every branch ends with StepFinished, so the event always moves on to the next step.
			baseEvent.StepFinished(this.next);
		}

		public override string GetNodeDetails()
		{
			// The target text is left out for Clear, since that mode uses no target.
			return this.user.GetInfoText() +
				": " + this.changeType +
				(ListChangeType.Clear == this.changeType ? "" : " " + this.target.GetInfoText());
		}
	}
}
