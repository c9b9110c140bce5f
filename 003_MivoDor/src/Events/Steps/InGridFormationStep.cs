/*
 * Tests the resolved combatants against a grid formation condition, then continues at next or
 * nextFail. For each non-null combatant, its group must be in a grid formation. Then, if
 * checkCombatant is set, the combatant itself must be part of that formation; otherwise the
 * group's formation may be any formation or must match the selected ID. Needed decides whether one
 * passing combatant is enough or all non-null combatants must pass.
 */
using System.Collections.Generic;

namespace MivoDor.Events.Steps
{
    #pragma warning disable 219
    #pragma warning disable 649
    [ORKEditorHelp("In Grid Formation", "Checks if a combatant's group currently is in any or a defined grid" +
                                        " formation, or checks if a combatant is part of a formation.\n" +
                                        "If the check is valid, 'Success' will be executed, otherwise 'Failed'.\n" +
                                        "Only used in grid battles.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Battle/Grid Formation", "Check/Battle")]
    public class InGridFormationStep : BaseEventCheckStep
    {
        /// <summary>
        /// When true, anyFormation and formationID are ignored by DoCheck and by the node label,
        /// and the layout nests them under this flag being false.
        /// </summary>
        [ORKEditorHelp("Check Combatant", "Checks if the combatant is part of a formation.\n" +
                                          "Otherwise checks if the group is in formation.", "")]
        public bool checkCombatant = false;

        [ORKEditorHelp("Any Formation", "Checks if the user's group is in any grid formation.", "")]
        [ORKEditorLayout("checkCombatant", false)]
        public bool anyFormation = true;

        [ORKEditorHelp("Grid Formation", "Select the grid formation that will be used.", "")]
        [ORKEditorInfo(ORKDataType.BattleGridFormations)]
        [ORKEditorLayout("anyFormation", false, endCheckGroup=true, endGroups=2)]
        public int formationID = 0;

        [ORKEditorInfo(separator=true, labelText="Combatant")]
        public EventObjectSetting usedObject = new EventObjectSetting();

        /// <summary>
        /// In All mode a single failing non-null combatant fails the whole check. In One mode a
        /// single passing combatant is enough.
        /// </summary>
        [ORKEditorHelp("Needed", "Either all or only one of the combatants/groups must be in a grid formation.", "")]
        [ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75.0f)]
        public Needed needed = Needed.All;

        #region Constructors

        public InGridFormationStep()
        {

        }
        
        #endregion

        #region Functions

        public override void Execute(BaseEvent baseEvent)
        {
            if(this.DoCheck(this.usedObject.GetCombatant(baseEvent)))
            {
                baseEvent.StepFinished(this.next);
            }
            else
            {
                baseEvent.StepFinished(this.nextFail);
            }
        }

        /// <summary>
        /// Follows the same early-return pattern as the action combo check. One mode returns true
        /// at the first pass, and All mode returns false at the first failure.
        /// </summary>
        private bool DoCheck(List<Combatant> list)
        {
            var needsOne = false;
            for(int i = 0; i < list.Count; ++i)
            {
                if(list[i] != null)
                {
                    // If InGridFormation is false, the check short-circuits before GridFormation
                    // is read. Example: checkCombatant off, anyFormation off, formationID 2, and a
                    // group in formation 2 gives a pass; the same group with formationID 4 gives a
                    // fail.
                    if(list[i].Group.InGridFormation &&
                       (this.checkCombatant
                       ? list[i].Group.GridFormation.IsInFormation(list[i])
                       : (this.anyFormation || list[i].Group.GridFormation.IsFormation(this.formationID))))
                    {
                        if(Needed.One == this.needed)
                        {
                            return true;
                        }

                        needsOne = true;
                    }
                    else if(this.needed == Needed.All)
                    {
                        return false;
                    }
                }
            }

            // This is true only when no early return happened and at least one combatant passed.
            // An empty or all-null list gives false in both modes.
            return needsOne;
        }
        
        public override string GetNodeDetails()
        {
            // With checkCombatant set, the label shows only the combatant info, since the
            // formation settings do not apply.
            return this.usedObject.GetInfoText() + (this.checkCombatant
                                                    ? ""
                                                    : (this.anyFormation
                                                       ? ": Any"
                                                       : ": " + ORK.BattleGridFormations.GetName(this.formationID)));
        }
        #endregion
    }
}
