/*
 * Applies one operator and an event-evaluated integer to one status value bonus on every piece of
 * equipment reached through the step's selected data. SetData loads saved settings into the
 * fields. Execute collects the equipment from each selected data handler into one list, changes
 * each piece in turn, and then continues with the next step. GetNodeDetails builds the editor
 * label from the same fields.
 */
using System.Collections.Generic;
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
    /// <summary>
    /// Changes the status value bonus of equipment in selected data.
    /// </summary>
    [ORKEditorHelp("Change Equip Status Value", 
                   "Changes a status value bonus of equipment currently stored in selected data.\n" +
                   "Please note that this doesn't trigger status recalculations on combatants wearing the equipment, " +
                   "use a 'Recalculate Combatant Status' step on those combatants to take the changed status value bonuses " +
                   "of the equipment into account.", 
                   "")]
    [ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Event/Selected Data", "Combatant/Equipment")]
    public class ChangeEquipStatusValueStep : BaseEventStep
    {
        /// <summary>
        /// Defaults are status value ID 0, the Add operator and a new integer value, so an
        /// unconfigured step adds to the first status value.
        /// </summary>
        public ChangeEquipStatusValueStep()
        {
            this.selectedData = new EventSelectedData();
            
            this.statusValueID = 0;
            this.changeOP = FormulaOperator.Add;
            this.value = new EventInteger();
        }
        
        /// <summary>
        /// Source of the equipment. Its key is evaluated for each handler to pick which stored
        /// entry that handler returns.
        /// </summary>
        public EventSelectedData selectedData;

        [ORKEditorHelp("Status Value", "Select the 'Normal' type status value that will be changed.", "")]
        public int statusValueID;
        
        [ORKEditorHelp("Operator", 
                       "Define how the status value will be changed:\n" +
                       "- Add: The value will be added to the equipment's current status value.\n" +
                       "- Sub: The value will be subtracted from the equipment's current status value.\n" +
                       "- Multiply: Multiplies the current status value with the value.\n" +
                       "- Divide: Divides the current status value  by the value.\n" +
                       "- Modulo: Uses the modulo operator, current status value % the value.\n" +
                       "- Power Of: The current status value to the power of the value.\n" +
                       "- Log: The current status value is used in a logarithmic calculation with the value as base.\n" +
                       "- Set: The equipment's current status value will be set to the value.", 
                       "")]
        public FormulaOperator changeOP;
        /// <summary>
        /// Read again for each piece of equipment in Execute, not once before the loop.
        /// </summary>
        public EventInteger value;

        public override void SetData(DataObject data)
        {
            base.SetData(data);

            // Saved data holding an 'op' integer is read as a SimpleOperator and converted to the
            // matching FormulaOperator, replacing whatever changeOP held after base.SetData.
            if (data.Contains<int>("op"))
            {
                SimpleOperator s = SimpleOperator.Add;
                data.Get<SimpleOperator>("op", ref s);
                this.changeOP = EnumConverter.Convert(s);
            }
            // A stored 'selectedKey' file is loaded into the key of the EventSelectedData that the
            // constructor already created.
            if (data.Contains<DataObject>("selectedKey"))
            {
                this.selectedData.key.SetData(data.GetFile("selectedKey"));
            }
        }
        
        public override void Execute(BaseEvent baseEvent)
        {
            // One list is shared by all handlers and passed by ref to each GetEquipment call, so
            // the loop below handles equipment from every handler together.
            List<EquipShortcut> equList = new List<EquipShortcut>();
            List<SelectedDataHandler> selList = this.selectedData.Get(baseEvent);
            for (int i = 0; i < selList.Count; i++)
            {
                if (selList[i] != null)
                {
                    // Null handlers are skipped. The key is evaluated for each handler to select
                    // the stored value.
                    SelectedDataHelper.GetEquipment(selList[i].Get(this.selectedData.key.GetValue(baseEvent)), ref equList);
                }
            }
            if (equList != null)
            {
                for (int i = 0; i < equList.Count; i++)
                {
                    // Every piece uses the same status value ID and operator. For example, with
                    // Add and a value of 5, a bonus of 10 becomes 15.
                    equList[i].ChangeStatusValueBonus(this.statusValueID, this.value.GetValue(baseEvent), this.changeOP);
                }
            }
            
            // The event continues on next even when no equipment was found or changed.
            baseEvent.StepFinished(next);
        }
        
        /// <summary>
        /// The label is selected data, a colon, the status value name, the operator and the value
        /// text.
        /// </summary>
        public override string GetNodeDetails()
        {
            return
                this.selectedData.GetInfoText() + ": " +
                ORK.StatusValues.GetName(this.statusValueID) + " " +
                this.changeOP + " " + 
                this.value.GetInfoText();
        }
    }
}
