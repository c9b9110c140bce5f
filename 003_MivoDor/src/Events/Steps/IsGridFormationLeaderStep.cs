/*
 * Checks whether the combatants picked by the object setting lead their group's grid formation and
 * sends the event down the success or failure branch. Execute resolves the combatants from the
 * running event, passes them to DoCheck and reports the chosen step through StepFinished.
 */
using System.Collections.Generic;

namespace MivoDor.Events.Steps
{
    /// <summary>
    /// Event Step: Is Grid Formation Leader.
    /// </summary>
    [ORKEditorHelp("Is Grid Formation Leader", "Checks if a combatant is the leader of a grid formation.\nIf the check is valid, 'Success' will be executed, otherwise 'Failed'.\n"
                   +"Only used in grid battles.", "")]
    [ORKNodeInfo("Battle/Grid Formation", "Check/Battle")]
    [ORKEventStep(typeof(BaseEvent))]
    public class IsGridFormationLeaderStep : BaseEventCheckStep
    {
        /// <summary>
        /// The used participants.
        /// </summary>
        [ORKEditorInfo(labelText = "Combatant")]
        public EventObjectSetting usedObject = new EventObjectSetting();
        /// <summary>
        /// Option if they all or at least one person must fit the check. 
        /// </summary>
        [ORKEditorHelp("Needed", "Either all or only one of the combatants must be a formation leader.", "")]
        [ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75f)]
        public Needed needed = Needed.All;

        /// <summary>
        /// Execute the event step.
        /// </summary>
        /// <param name="baseEvent">Source event.</param>
        public override void Execute(BaseEvent baseEvent)
        {
            // One StepFinished call is made per run: next when the check holds, nextFail
            // otherwise.
            if (this.DoCheck(this.usedObject.GetCombatant(baseEvent)) == true)
            {
                baseEvent.StepFinished(this.next);
            }
            else
            {
                baseEvent.StepFinished(this.nextFail);
            }
        }

        /// <summary>
        /// Nulls are skipped and do not count, so an empty or all-null list gives false for both
        /// One and All.
        /// </summary>
        private bool DoCheck(List<Combatant> list)
        {
            var success = false;
            for (var i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    // Leader is compared with ==, and it is read only after InGridFormation
                    // confirms that the group is in a formation.
                    if (list[i].Group.InGridFormation == true
                        && list[i].Group.GridFormation.Leader == list[i])
                    {
                        if (this.needed == Needed.One)
                        {
                            return true;
                        }
                        success = true;
                    }
                    else
                        if (this.needed == Needed.All)
                    {
                        // Example: under All with [L leader, M not], L sets success and M ends the
                        // check here as false; under One, L returns true.
                        return false;
                    }
                }
            }
    
            // Under All, true here means every non-null entry was a leader; under One, this point
            // is reached only with success still false.
            return success;
        }

        /// <summary>
        /// Gets the node details.
        /// </summary>
        /// <returns>Text string.</returns>
        public override string GetNodeDetails()
        {
            return this.usedObject.GetInfoText();
        }
    }
}
