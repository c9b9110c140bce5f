/*
 * Reads one status value bonus from the first equipment found in selected data and writes it into
 * a float game variable using a chosen operator. Execute walks the selected data handlers in order
 * and stops at the first one that yields equipment. It then changes the variable named by key, in
 * the origin given by variableOrigin. If no equipment is found, the variable stays unchanged, and
 * the event continues with next in every case.
 */
using System.Collections.Generic;
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
    /// <summary>
    /// Stores a status value bonus of equipment in selected data into a variable.
    /// </summary>
    [ORKEditorHelp("Store Equip Status Value", 
                   "Stores a status value bonus of equipment currently stored in selected data into a float game variable.", 
                   "")]
    [ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Event/Selected Data", "Combatant/Equipment", "Value/Variable")]
    public class StoreEquipStatusValueStep : BaseEventStep
    {
        /// <summary>
        /// Defaults are status value 0 and the Set operator, so the variable is overwritten with
        /// the bonus.
        /// </summary>
        public StoreEquipStatusValueStep()
        {
            this.selectedData = new EventSelectedData();
            
            this.statusValueID = 0;
            this.variableOrigin = new EventVariableOrigin();
            this.key = new EventString();
            this.floatOperator = FormulaOperator.Set;
        }
        
        /// <summary>
        /// Only the first equipment found across its handlers is read. Any further equipment is
        /// ignored.
        /// </summary>
        public EventSelectedData selectedData;
        
        [ORKEditorHelp("Status Value", 
                       "Select the 'Normal' type status value that will be stored.", 
                       "")]
        public int statusValueID;
        
        [ORKEditorInfo(separator = true, labelText = "Variable Settings")]
        public EventVariableOrigin variableOrigin;
        
        [ORKEditorInfo(separator = true, labelText = "Variable Key")]
        public EventString key;
        
        [ORKEditorHelp("Operator", 
                       "Defines how the variable will be changed:\n" +
                       "- Add: Adds the value to the current value of the variable.\n" +
                       "- Sub: Subtracts the value from the current value of the variable.\n" +
                       "- Multiply: Multiplies the current value of the variable with the value.\n" +
                       "- Divide: Divides the current value of the variable by the value.\n" +
                       "- Modulo: Uses the modulo operator, current value of the variable % the value.\n" +
                       "- Power Of: The current variable value to the power of the value.\n" +
                       "- Log: The current variable value is used in a logarithmic calculation with the value as base.\n" +
                       "- Set: Sets the current variable value to the value.", 
                       "")]
        public FormulaOperator floatOperator;
        
        public override void SetData(DataObject data)
        {
            base.SetData(data);
            
            if (data.Contains<DataObject>("selectedKey"))
            {
                // Loads a stored 'selectedKey' file into the key of the EventSelectedData the
                // constructor created.
                this.selectedData.key.SetData(data.GetFile("selectedKey"));
            }
        }
        
        public override void Execute(BaseEvent baseEvent)
        {
            // Stays null when no handler yields equipment, which skips the variable change below.
            EquipShortcut equ = null;
            List<SelectedDataHandler> selList = this.selectedData.Get(baseEvent);
            for (int i = 0; i < selList.Count; i++)
            {
                if (selList[i] != null)
                {
                    // The key is evaluated again for each handler. The first non-null equipment
                    // ends the search, so later handlers are never read.
                    equ = SelectedDataHelper.GetFirstEquipment(selList[i].Get(this.selectedData.key.GetValue(baseEvent)));
                    if (equ != null)
                    {
                        break;
                    }
                }
            }
            if (equ != null)
            {
                // The key is evaluated at the moment of the change. For example, with a variable
                // of 2 and a bonus of 3, Add gives 5 and Set gives 3.
                this.variableOrigin.ChangeFloat(baseEvent, this.key.GetValue(baseEvent),
                                                equ.StatusValue[this.statusValueID], this.floatOperator);
            }
            
            baseEvent.StepFinished(next);
        }
        
        public override string GetNodeDetails()
        {
            // The label is the key, the origin in parentheses, the operator, the selected data and
            // the status value name.
            return this.key.GetInfoText() + "(" + this.variableOrigin.GetInfoText() + ") " + this.floatOperator +
                   " " + this.selectedData.GetInfoText() + " " + ORK.StatusValues.GetName(this.statusValueID);
        }
    }
}
