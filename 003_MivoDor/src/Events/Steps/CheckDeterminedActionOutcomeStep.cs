/*
 * Event step that routes a battle event by an action outcome an earlier step already determined,
 * without determining a new one. Execute reads the action's predetermined results, either overall
 * or for the combatants from usedObject. It maps Critical, Miss, Block and Hit to their own
 * outputs, and Undetermined is the fallback when no results exist. The outputs are addressed by
 * index 0 to 4 through GetNext, SetNext and GetNextName, which must all use the same order.
 */
using System;
using UnityEngine;

namespace MivoDor.Events.Steps
{
    /// <summary>
    /// Event Step checking the previously determined outcome of an action.
    /// </summary>
    [ORKEditorHelp("Check Det. Action Outcome", "Checks the previously determined action outcome " +
        "(via 'Determine Action Outcome' or 'Set Det. Action Outcome' nodes).\n" +
        "Either checks the overall outcome or the outcome for a defined combatant.", "")]
    [ORKEventStep(typeof(BattleEvent))]
    [ORKNodeInfo("Battle/Action Outcome")]
    public class CheckDeterminedActionOutcomeStep : BaseEventStep
    {
        /// <summary>
        /// When on, the result is requested for the combatants from usedObject instead of the
        /// overall outcome.
        /// </summary>
        [ORKEditorHelp("Check Combatant", "Checks the determined outcome for a defined combatant.", "")]
        public bool checkCombatant = false;

        [ORKEditorLayout("checkCombatant", true, endCheckGroup = true, autoInit = true)]
        public EventObjectSetting usedObject;
        

        // critical
        [ORKEditorInfo(hide = true)]
        public int nextCritical = -1;

        // miss
        [ORKEditorInfo(hide = true)]
        public int nextMiss = -1;

        // block
        [ORKEditorInfo(hide = true)]
        public int nextBlock = -1;

        // undetermined
        [ORKEditorInfo(hide = true)]
        public int nextUndetermined = -1;

        public CheckDeterminedActionOutcomeStep()
        {
        }

        public override void Execute(BaseEvent baseEvent)
        {
            // Undetermined is the default. It is taken when the event is no battle event, has no
            // action, or the action has no predetermined results.
            int result = this.nextUndetermined;
            if (baseEvent is BattleEvent)
            {
                BaseAction action = (baseEvent as BattleEvent).Action;
                if (action != null && action.PredeterminedResults != null)
                {
                    if (this.checkCombatant)
                    {
                        // The per-combatant result must match one of the four named values; any
                        // other value keeps the Undetermined output.
                        CombatantBattleActionResult r
                            = action.PredeterminedResults.GetResult(
                                        this.usedObject.GetCombatant(baseEvent));
                        if (r == CombatantBattleActionResult.Critical)
                        {
                            result = this.nextCritical;
                        }
                        else if (r == CombatantBattleActionResult.Miss)
                        {
                            result = this.nextMiss;
                        }
                        else if (r == CombatantBattleActionResult.Block)
                        {
                            result = this.nextBlock;
                        }
                        else if (r == CombatantBattleActionResult.Hit)
                        {
                            result = this.next;
                        }
                    }
                    else
                    {
                        // Unlike the per-combatant path, every overall result other than Critical,
                        // Miss or Block goes to the Hit output.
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
                        else
                        {
                            result = this.next;
                        }
                    }
                }
            }
            baseEvent.StepFinished(result);
        }

        public override string GetNodeDetails()
        {
            return (this.checkCombatant ? this.usedObject.GetInfoText() : "");
        }

        /// <summary>
        /// Index order is 0 Hit, 1 Critical, 2 Miss, 3 Block, 4 Undetermined; any other index gets
        /// an empty name.
        /// </summary>
        public override string GetNextName(int index)
        {
            if (index == 0)
            {
                return "Hit";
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
            if (index == 4)
            {
                return "Undetermined";
            }
            return "";
        }

        /// <summary>
        /// Must match the five indices handled by GetNext, SetNext and GetNextName.
        /// </summary>
        public override int GetNextCount()
        {
            return 5;
        }

        /// <summary>
        /// Returns -1 for an index outside 0 to 4, the same value the extra outputs hold by
        /// default.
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
            if (index == 4)
            {
                return this.nextUndetermined;
            }
            return -1;
        }

        /// <summary>
        /// Indices outside 0 to 4 are ignored.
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
            else if (index == 4)
            {
                this.nextUndetermined = next;
            }
        }
    }
}
