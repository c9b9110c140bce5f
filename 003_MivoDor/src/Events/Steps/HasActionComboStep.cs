/*
 * Checks whether the resolved combatants have one configured action combo, then continues at next
 * on success or at nextFail otherwise. The Needed setting decides whether one match is enough or
 * all combatants must match. Null list entries are ignored in both modes. The constructor defaults
 * to combo 0 and Needed.All.
 */
using System.Collections.Generic;

namespace MivoDor.Events.Steps
{
    #pragma warning disable 219
    #pragma warning disable 649
    [ORKEditorHelp("Has Action Combo", "Checks if a combatant has a defined action combo.\n" +
                                       "If the combatant has the action combo, 'Success' will be executed, otherwise" +
                                       " 'Failed'.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Combatant/Action Combo")]
    public class HasActionComboStep : BaseEventCheckStep
    {
        #region Constructors

        public HasActionComboStep()
        {
            this.comboID = 0;
            this.needed = Needed.All;
            this.usedObject = new EventObjectSetting();
        }
        
        #endregion
        
        #region Variables Declaration

        [ORKEditorHelp("Action Combo", "Select the action combo that will be removed.", "")]
        public int comboID;

        [ORKEditorHelp("Needed", "Either all or only one of the combatants must have on the action combo.", "")]
        [ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75, separator=true,
                       labelText="Combatant Settings")]
        public Needed needed;

        public EventObjectSetting usedObject;

        #endregion

        #region Functions

        public override void Execute(BaseEvent baseEvent)
        {
            if(this.Check(this.usedObject.GetCombatant(baseEvent)))
            {
                baseEvent.StepFinished(this.next);
            }
            else
            {
                baseEvent.StepFinished(this.nextFail);
            }
        }

        /// <summary>
        /// Walks the list once. In One mode it returns true at the first combatant that has the
        /// combo. In All mode it returns false at the first combatant that lacks it. Example:
        /// [lacks, has] gives true in One mode and false in All mode; [has, null, has] gives true
        /// in All mode.
        /// </summary>
        private bool Check(List<Combatant> list)
        {
            bool has = false;
            
            for(int i = 0; i < list.Count; ++i)
            {
                if(list[i] != null)
                {
                    if(list[i].Actions.HasActionCombo(this.comboID))
                    {
                        if(Needed.One == this.needed)
                        {
                            return true;
                        }

                        has = true;
                    }
                    else if(this.needed == Needed.All)
                    {
                        return false;
                    }
                }
            }
            
            // This line is reached only without an early return. In All mode that means every
            // non-null combatant had the combo; in One mode none did. An empty or all-null list
            // therefore gives false in both modes.
            return has;
        }

        public override string GetNodeDetails()
        {
            return this.usedObject.GetInfoText() + ": " + ORK.ActionCombos.GetName(this.comboID);
        }
        
        #endregion
    }
}
