/*
 * Event step that makes a battle action decide its outcome in advance and then branches on that
 * outcome. Execute picks the targets and asks the action to predetermine results for them. It then
 * reads the overall result and follows the Critical, Miss or Block output, or the normal output
 * for anything else. The results stay on the action, where CheckDeterminedActionOutcomeStep reads
 * them later. Outputs are addressed by index 0 to 3 in GetNext, SetNext and GetNextName.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Events.Steps
{
    /// <summary>
    /// Event Step determining the outcome of an action (hit, critical, miss or block).
    /// </summary>
    [ORKEditorHelp("Determine Action Outcome", "Determines if an action's outcome is hit, " +
        "critical hit, miss or block.\n" +
        "This'll set the outcome for the used targets, either only for the next calculation " +
        "or for all calculations (during this action).\n" +
        "Only used by ability and item actions - all other actions don't have any other outcome " +
        "than 'Next' (i.e. hit).", "")]
    [ORKEventStep(typeof(BattleEvent))]
    [ORKNodeInfo("Battle/Action Outcome")]
    public class DetermineActionOutcomeStep : BaseEventStep
    {
        /// <summary>
        /// Passed to PredetermineResults to choose between the next calculation only and all
        /// further calculations of the action.
        /// </summary>
        [ORKEditorHelp("Use Once", "The predetermined action outcome is only used for the next calculation.\n" +
            "If disabled, the outcome is used for all further calculations (during this action).", "")]
        public bool useOnce = true;

        [ORKEditorHelp("Use Other Targets", "Define combatants as targets instead of using the targets " +
            "the action originally found.", "")]
        [ORKEditorInfo(separator = true, labelText = "Other Targets")]
        public bool useOtherTargets = false;

        /// <summary>
        /// Only read when useOtherTargets is on; its combatants replace the action's own targets.
        /// </summary>
        [ORKEditorLayout("useOtherTargets", true, endCheckGroup = true, autoInit = true)]
        public EventObjectSetting otherTargets;

        // critical
        [ORKEditorInfo(hide=true)]
        public int nextCritical = -1;

        // miss
        [ORKEditorInfo(hide = true)]
        public int nextMiss = -1;

        // block
        [ORKEditorInfo(hide = true)]
        public int nextBlock = -1;

        public DetermineActionOutcomeStep()
        {
        }

        public override void Execute(BaseEvent baseEvent)
        {
            // Next doubles as the Hit output and is the fallback when the event has no battle
            // action or no results are available.
            int result = this.next;
            if (baseEvent is BattleEvent)
            {
                BaseAction action = (baseEvent as BattleEvent).Action;
                if (action != null)
                {
                    // Without other targets, a new list is built from the action's targets rather
                    // than passing the action's own collection.
                    List<Combatant> targets = (this.useOtherTargets
                        ? this.otherTargets.GetCombatant(baseEvent) : new List<Combatant>(action.target));
                    action.PredetermineResults(this.useOnce, targets);

                    // Read right after predetermining; if the action produced no results, the step
                    // still goes to next.
                    if (action.PredeterminedResults != null)
                    {
                        BattleActionResult r = action.PredeterminedResults.GetResult();
                        if (r == BattleActionResult.Critical)
                        {
                            result = this.nextCritical;
                        }
                        else if (r == BattleActionResult.Miss)
                        {
                            result = this.nextMiss;
                        }
                        else if (r == BattleActionResult.Block)
                        {
                            result = this.nextBlock;
                        }
                    }
                }
            }
            baseEvent.StepFinished(result);
        }

        public override string GetNodeDetails()
        {
            return (this.useOnce ? "Once" : "");
        }

        /// <summary>
        /// Index order is 0 Next (Hit), 1 Critical, 2 Miss, 3 Block; other indices get an empty
        /// name.
        /// </summary>
        public override string GetNextName(int index)
        {
            if (index == 0)
            {
                return "Next (Hit)";
            }
            if (index == 1)
            {
                return "Critical";
            }
            if (index == 2)
            {
                return "Miss";
            }
            if (index == 3)
            {
                return "Block";
            }
            return "";
        }

        public override int GetNextCount()
        {
            return 4;
        }

        /// <summary>
        /// Returns -1 for indices outside 0 to 3.
        /// </summary>
        public override int GetNext(int index)
        {
            if (index == 0)
            {
                return this.next;
            }
            if (index == 1)
            {
                return this.nextCritical;
            }
            if (index == 2)
            {
                return this.nextMiss;
            }
            if (index == 3)
            {
                return this.nextBlock;
            }
            return -1;
        }

        /// <summary>
        /// Indices outside 0 to 3 are ignored.
        /// </summary>
        public override void SetNext(int index, int next)
        {
            if (index == 0)
            {
                this.next = next;
            }
            else if (index == 1)
            {
                this.nextCritical = next;
            }
            else if (index == 2)
            {
                this.nextMiss = next;
            }
            else if (index == 3)
            {
                this.nextBlock = next;
            }
        }
    }
}
