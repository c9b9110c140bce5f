/*
 * Ends a grid formation for the groups of the resolved combatants, but only while a battle grid
 * exists. Otherwise it does nothing except move on to next. With any set, EndFormation receives
 * -1; otherwise it receives the selected formation ID. Combatants that are null, or whose group is
 * not in a grid formation, are skipped.
 */
namespace MivoDor.Events.Steps
{
    #pragma warning disable 219
    #pragma warning disable 649
    [ORKEditorHelp("Break Grid Formation", "Ends the current or only a defined grid formation of a combatant's group.\n" +
                                           "Only used in grid battles.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Battle/Grid Formation")]
    public class BreakGridFormationStep : BaseEventStep
    {
        /// <summary>
        /// When this is true, formationID is hidden in the editor layout and is ignored by Execute
        /// and GetNodeDetails.
        /// </summary>
        [ORKEditorHelp("Any Formation", "Ends the current grid formation of the combatant's group.", "")]
        public bool any = true;

        [ORKEditorHelp("Grid Formation", "Select the grid formation that will be used.", "")]
        [ORKEditorInfo(ORKDataType.BattleGridFormations)]
        [ORKEditorLayout("any", false, endCheckGroup=true)]
        public int formationID = 0;

        [ORKEditorInfo(separator=true, labelText="Combatant")]
        public EventObjectSetting usedObject = new EventObjectSetting();

        #region Constructors
        
        public BreakGridFormationStep()
        {

        }
        
        #endregion
        
        #region Functions
        
        public override void Execute(BaseEvent baseEvent)
        {
            // Without a battle grid no combatants are resolved at all, and the step only finishes.
            if(ORK.Battle.Grid != null)
            {
                var list = this.usedObject.GetCombatant(baseEvent);

                for(int i = 0; i < list.Count; ++i)
                {
                    if(list[i] != null && list[i].Group.InGridFormation)
                    {
                        // The value -1 stands in for the formation ID when any is set. For
                        // example, any false with formationID 3 passes 3.
                        list[i].Group.GridFormation.EndFormation(any ? -1 : this.formationID);
                    }
                }
            }
            
            baseEvent.StepFinished(this.next);
        }

        public override string GetNodeDetails()
        {
            return this.usedObject.GetInfoText() +
                   (this.any
                   ? ": Any"
                   : ": " + ORK.BattleGridFormations.GetName(this.formationID));
        }
        #endregion
    }
}
