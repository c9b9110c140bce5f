/*
 * Adds one configured action combo to every non-null combatant resolved from the event's object
 * setting, then moves on to the single next step. The constructor sets combo 0 and a new object
 * setting, so a freshly created step targets combo 0 until it is edited.
 */
namespace MivoDor.Events.Steps
{
    #pragma warning disable 219
    #pragma warning disable 649
    [ORKEditorHelp("Add Action Combo", "Adds an action combo to a combatant.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Combatant/Action Combo")]
    public class AddActionComboStep : BaseEventStep
    {
        #region Constructors

        public AddActionComboStep()
        {
            this.comboID = 0;
            this.usedObject = new EventObjectSetting();
        }
        
        #endregion
        
        #region Variables Declaration

        [ORKEditorHelp("Action Combo", "Select the action combo that will be added.", "")]
        public int comboID;

        [ORKEditorInfo(separator=true, labelText="Combatant Settings")]
        public EventObjectSetting usedObject;
        
        #endregion

        #region Functions

        public override void Execute(BaseEvent baseEvent)
        {
            // The combatant list is resolved on each run, so it reflects the event's state at
            // execution time.
            var combatants = this.usedObject.GetCombatant(baseEvent);
            
            for(int i = 0; i < combatants.Count; ++i)
            {
                if(combatants[i] != null)
                {
                    combatants[i].Actions.AddActionCombo(this.comboID);
                }
            }
            
            // This line is reached even when the list is empty or holds only nulls, so the event
            // advances in every case.
            baseEvent.StepFinished(this.next);
        }

        public override string GetNodeDetails()
        {
            return this.usedObject.GetInfoText() + ": " + ORK.ActionCombos.GetName(this.comboID);
        }
        
        #endregion
    }
}
