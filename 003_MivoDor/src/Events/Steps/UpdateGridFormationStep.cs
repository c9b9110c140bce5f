/*
 * Event step that, during a grid battle, refreshes the grid formation of each chosen combatant's
 * group, then always hands control to the next step. Position coordinates are recomputed and empty
 * positions filled only when their flags are set, while the formation highlight is refreshed every
 * time.
 */
using System.Collections.Generic;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
    /// <summary>
    /// The UpdateGridFormationStep class.
    /// <para>Inherits from BaseEventStep.</para>
    /// </summary>
    [ORKEditorHelp("Update Grid Formation", "Updates a combatant group's grid formation (formation positions, filling empty positions).\n" +
                                    "Please note that this also happens automatically - the formation positions are updated when the leader's cell changes and empty positions are filled when a combatant is removed from the formation (e.g. upon death or leaving group).\n"+
                                    "Only used in grid battles and when the combatant's group is using a grid formation.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Battle/Grid Formation")]
    public class UpdateGridFormationStep : BaseEventStep
    {
        [ORKEditorHelp("Update Positions", "Update the cell positions of the individual grid formation positions.","")]
        public bool updatePositions = true;
        [ORKEditorHelp("Fill Positions", "Find combatants for empty grid formation positions.", "")]
        public bool fillPositions = false;

        [ORKEditorInfo(separator = true, labelText = "Combatant")]
        public EventObjectSetting usedObject = new EventObjectSetting();


        #region Step
        /// <summary>
        /// Executes the Event Step.
        /// </summary>
        public override void Execute(BaseEvent baseEvent)
        {
            // Without an active grid, no combatant is touched, but the event still continues at
            // the step below.
            if (ORK.Battle.Grid != null)
            {
                List<Combatant> combatants = this.usedObject.GetCombatant(baseEvent);
                for (int n = 0; n < combatants.Count; n++)
                {
                    // Null entries and groups without a grid formation are skipped. Two combatants
                    // from one group cause that group's formation to be processed twice.
                    if (combatants[n] != null && combatants[n].Group.InGridFormation)
                    {
                        if (this.updatePositions)
                        {
                            combatants[n].Group.GridFormation.UpdatePositionCoords();
                        }
                        if (this.fillPositions)
                        {
                            combatants[n].Group.GridFormation.FindPositionCombatants();
                        }
                        // Runs even when both flags are false, so the step can be used just to
                        // refresh the highlight.
                        combatants[n].Group.GridFormation.UpdateHighlight();
                    }
                }
            }

            // Called on every path, so this step never stops the event.
            baseEvent.StepFinished(this.next);
            return;
        }

        /// <summary>
        /// Returns the node details.
        /// </summary>
        /// <returns></returns>
        public override string GetNodeDetails()
        {
            // With both flags set, this gives ": Update and fill positions". With only fill set,
            // the first part adds "" and the second adds ": Fill positions". With neither set,
            // only the info text remains.
            return this.usedObject.GetInfoText() 
                + (this.updatePositions && this.fillPositions ? ": Update and fill positions" : (this.updatePositions ? ": Update positions" : "")
                + (this.fillPositions ? ": Fill positions" : ""));
        }
        #endregion
    }
}
