/*
 * Calls ResetActionCombos on each non-null combatant resolved from the object setting, then
 * continues at next. No combo ID is passed, so the step has only the combatant setting to
 * configure.
 */
namespace MivoDor.Events.Steps
{
    #pragma warning disable 219
    #pragma warning disable 649
    [ORKEditorHelp("Reset Action Combos", "Resets all action combos of a combatant to stage 0 (first stage).", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Combatant/Action Combo")]
    public class ResetActionCombosStep : BaseEventStep
    {
        #region Variables Declaration
        
        [ORKEditorInfo(labelText="Combatant Settings")]
        public EventObjectSetting usedObject = new EventObjectSetting();
        
        #endregion
        
        #region Constructors

        public ResetActionCombosStep()
        {

        }
        
        #endregion

        #region Functions

        public override void Execute(BaseEvent baseEvent)
        {
            // The combatants are resolved at execution time. An empty list means nothing is reset.
            var combatants = this.usedObject.GetCombatant(baseEvent);
            
            for(int i = 0; i < combatants.Count; ++i)
            {
                if(combatants[i] != null)
                {
                    combatants[i].Actions.ResetActionCombos();
                }
            }
            
            // This line is reached whether or not any combatant was found.
            baseEvent.StepFinished(this.next);
        }

        public override string GetNodeDetails()
        {
            // The node label shows only the combatant info, since no combo is selected.
            return this.usedObject.GetInfoText();
        }
        
        #endregion
    }
}
