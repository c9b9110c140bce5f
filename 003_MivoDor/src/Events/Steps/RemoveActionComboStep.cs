/*
 * Removes one configured action combo from each non-null combatant resolved from the event's
 * object setting, then continues at the single next step. The constructor sets combo 0 and a new
 * object setting as the starting values.
 */
namespace MivoDor.Events.Steps
{
    #pragma warning disable 219
    #pragma warning disable 649
    [ORKEditorHelp("Remove Action Combo", "Removes an action combo from a combatant.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Combatant/Action Combo")]
    public class RemoveActionComboStep : BaseEventStep
    {
        #region Constructors

        public RemoveActionComboStep()
        {
            this.comboID = 0;
            this.usedObject = new EventObjectSetting();
        }
        
        #endregion
        
        #region Variables Declaration

        [ORKEditorHelp("Action Combo", "Select the action combo that will be removed.", "")]
        public int comboID;

        [ORKEditorInfo(separator=true, labelText="Combatant Settings")]
        public EventObjectSetting usedObject;
        
        #endregion

        #region Functions

        public override void Execute(BaseEvent baseEvent)
        {
            // The combatants are resolved on each run. An empty list simply skips the loop.
            var combatants = this.usedObject.GetCombatant(baseEvent);
            
            for(int i = 0; i < combatants.Count; ++i)
            {
                if(combatants[i] != null)
                {
                    combatants[i].Actions.RemoveActionCombo(this.comboID);
                }
            }
            
            // This line is reached in every case, including when no combatant is found, so the
            // event always advances.
            baseEvent.StepFinished(this.next);
        }

        public override string GetNodeDetails()
        {
            // The node label shows the combatant info and the name of the selected combo.
            return this.usedObject.GetInfoText() + ": " + ORK.ActionCombos.GetName(this.comboID);
        }
        
        #endregion
    }
}
