/*
 * Starts the selected grid formation for each resolved combatant's group while a battle grid
 * exists, then continues at next. Each non-null combatant is passed to InitFormation together with
 * the formation ID. InitFormation is called whether or not the group is already in a formation.
 * Without a battle grid the step only finishes.
 */
namespace MivoDor.Events.Steps
{
    #pragma warning disable 219
    #pragma warning disable 649
    [ORKEditorHelp("Use Grid Formation", "Initiates a defined grid formation for a combatant's group.\n" +
                                         "Only used in grid battles.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Battle/Grid Formation")]
    public class UseGridFormationStep : BaseEventStep
    {
        [ORKEditorHelp("Grid Formation", "Select the grid formation that will be used.", "")]
        [ORKEditorInfo(ORKDataType.BattleGridFormations)]
        public int formationID = 0;

        [ORKEditorInfo(separator=true, labelText="Combatant")]
        public EventObjectSetting usedObject = new EventObjectSetting();

        #region Constructors
        
        public UseGridFormationStep()
        {

        }
        
        #endregion
        
        #region Functions
        
        public override void Execute(BaseEvent baseEvent)
        {
            if(ORK.Battle.Grid != null)
            {
                var list = this.usedObject.GetCombatant(baseEvent);

                for(int i = 0; i < list.Count; ++i)
                {
                    if(list[i] != null)
                    {
                        // The call is made once per listed combatant. Several combatants from the
                        // same group each call InitFormation on that group's formation.
                        list[i].Group.GridFormation.InitFormation(this.formationID, list[i]);
                    }
                }
            }
            
            baseEvent.StepFinished(this.next);
        }

        public override string GetNodeDetails()
        {
            // Unlike the other steps, the label puts the formation name first, followed by the
            // combatant info.
            return ORK.BattleGridFormations.GetName(this.formationID) + ": " + this.usedObject.GetInfoText();
        }
        #endregion
    }
}
