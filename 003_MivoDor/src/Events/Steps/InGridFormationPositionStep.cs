/*
 * Checks whether the combatants picked by the object setting stand on their grid formation cells
 * and sends the event down the success or failure branch. Execute resolves the combatants from the
 * running event, passes them to DoCheck and reports the chosen step through StepFinished.
 */
using System.Collections.Generic;

namespace MivoDor.Events.Steps
{
    /// <summary>
    /// Event Step: In Grid Formation Position.
    /// </summary>
    [ORKEditorHelp("In Grid Formation Position", "Checks if a combatant is on the assigned grid formation position cell.\n"
        +"The formation leader is always in formation position.\n"
      +"If the check is valid, 'Success' will be executed, otherwise 'Failed'.\nOnly used in grid battles.", "")]
    [ORKNodeInfo("Battle/Grid Formation", "Check/Battle")]
    [ORKEventStep(typeof(BaseEvent))]
    public class InGridFormationPositionStep : BaseEventCheckStep
    {
        /// <summary>
        /// The used participants.
        /// </summary>
        [ORKEditorInfo(labelText = "Combatant")]
        public EventObjectSetting usedObject = new EventObjectSetting();
        /// <summary>
        /// Option if they all or at least one person must fit the check. 
        /// </summary>
        [ORKEditorHelp("Needed", "Either all or only one of the combatants must be in position.", "")]
        [ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75f)]
        public Needed needed = Needed.All;

        /// <summary>
        /// Execute the event step.
        /// </summary>
        /// <param name="baseEvent">Source event.</param>
        public override void Execute(BaseEvent baseEvent)
        {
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
        /// Null entries are skipped, so an empty or all-null list yields false under either
        /// setting.
        /// </summary>
        private bool DoCheck(List<Combatant> list)
        {
            var success = false;
            for (var i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    // InGridFormation is tested first, so GridFormation is only read for groups
                    // that are in a formation.
                    if (list[i].Group.InGridFormation == true
                        && list[i].Group.GridFormation.IsInPosition(list[i]) == true)
                    {
                        if (this.needed == Needed.One)
                        {
                            return true;
                        }
                        // Under All a match only records success, so a later mismatch can still
                        // fail the check.
                        success = true;
                    }
                    else
                        if (this.needed == Needed.All)
                    {
                        // Example: under All with [A in position, B not], A sets success and B
                        // returns false here; under One, A would already have returned true.
                        return false;
                    }
                }
            }
    
            // Reached under One only when nothing matched, and under All only when every non-null
            // entry matched.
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
