/*
 * Raises the level of each piece of equipment found in selected data, using the first combatant
 * from usedObject as the user. With useSpend on, each piece spends that combatant's experience.
 * Otherwise each piece is handed the level points it still lacks to reach its maximum. Nothing
 * changes without equipment or a combatant, but the event always continues on next.
 */
namespace MivoDor.Events.Steps
{
    /// <summary>
    /// Levels up the equipment in selected data by one level.
    /// </summary>
    [ORKEditorHelp("Equipment Level Up", 
                   "Increases the level of equipment currently stored in selected data by one.", 
                   "")]
    [ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Event/Selected Data", "Combatant/Equipment")]
    public class EquipmentLevelUpStep : BaseEventStep
    {
        public EventSelectedData selectedData = new EventSelectedData();
        
        [ORKEditorHelp("Use Spend", 
                       "Use 'Spend' level up, consuming a combatant's experience.\n" +
                       "Will only level up if the equipment uses 'Spend' level up and the combatant has enough experience.", 
                       ""),
         ORKEditorInfo(separator = true)]
        public bool useSpend = false;
        
        /// <summary>
        /// Only the first combatant found here is used, and it serves as the user for every piece
        /// of equipment.
        /// </summary>
        [ORKEditorInfo(separator=true, labelText="Combatant")]
        public EventObjectSetting usedObject = new EventObjectSetting();
        
        public override void Execute(BaseEvent baseEvent)
        {
            System.Collections.Generic.List<EquipShortcut> equList = new System.Collections.Generic.List<EquipShortcut>();
            System.Collections.Generic.List<SelectedDataHandler> selList = this.selectedData.Get(baseEvent);
            for (int i = 0; i < selList.Count; i++)
            {
                if (selList[i] != null)
                {
                    SelectedDataHelper.GetEquipment(selList[i].Get(this.selectedData.key.GetValue(baseEvent)), ref equList);
                }
            }
            
            // The combatant is looked up only when there is equipment to level.
            if (equList.Count > 0)
            {
                Combatant user = this.usedObject.GetFirstCombatant(baseEvent);
                if (user != null)
                {
                    if (this.useSpend)
                    {
                        for (int i = 0; i < equList.Count; i++)
                        {
                            if (equList[i] != null)
                            {
                                equList[i].SpendExperience(user);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < equList.Count; i++)
                        {
                            if (equList[i] != null)
                            {
                                // The amount passed is the gap to MaxLevelPoints. For example, a
                                // maximum of 100 and 40 current points pass 60.
                                equList[i].CheckLevelUp(user, equList[i].MaxLevelPoints - equList[i].LevelPoints);
                            }
                        }
                    }
                }
            }
            
            baseEvent.StepFinished(next);
        }
        
        public override string GetNodeDetails()
        {
            // The label shows only the selected data.
            return this.selectedData.GetInfoText();
        }
    }
}
