/*
 * Event step that reads the current number of bestiary entries and writes it into a float game
 * variable, combining it with the variable's current value through the selected operator. SetData
 * restores the step's settings from saved data. Execute applies the change and hands control to
 * the next step. GetNodeDetails builds the node's label from the origin, the operator and the key.
 */
using System;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
   	[ORKEditorHelp("Bestiary Count To Variable", "Stores the number of bestiary entries into a float game variable.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Game/Bestiary", "Combatant/Bestiary", "Value/Variable")]
	public class BestiaryCountToVariableStep : BaseEventStep
    {
        [ORKEditorInfo(separator = true, labelText = "Variable Settings")]
		public EventVariableOrigin variableOrigin = new EventVariableOrigin();
		
        [ORKEditorInfo(separator = true, labelText = "Variable Key")]
        public EventString key = new EventString();
	
		[ORKEditorHelp("Operator", "Defines how the variable will be changed:\n- Add: Adds the value to the current value of the variable.\n- Sub: Subtracts the value from the current value of the variable.\n- Multiply: Multiplies the current value of the variable with the value.\n- Divide: Divides the current value of the variable by the value.\n- Modulo: Uses the modulo operator, current value of the variable % the value.\n- Power Of: The current variable value to the power of the value.\n- Log: The current variable value is used in a logarithmic calculation with the value as base.\n- Set: Sets the current variable value to the value.", "")]		
		public FormulaOperator floatOperator = FormulaOperator.Set;
		
		
		public BestiaryCountToVariableStep(){}
		public override void SetData(DataObject data)
        {
            base.SetData(data);
			
			// The origin settings are reloaded only when the saved data carries an "origin" int;
			// otherwise the default origin created with the field stays in place.
			if(data.Contains<int>("origin"))
			{
				variableOrigin.SetData(data);
			}
        }

        //execute node
		public override void Execute(BaseEvent baseEvent)
        {
			// The key is resolved against the running event each time the step executes, so a key
			// built from event values can target a different variable on each run.
			variableOrigin.ChangeFloat(baseEvent, key.GetValue(baseEvent), ORK.Game.Bestiary.Count, floatOperator);
			
            baseEvent.StepFinished(next);
        }
		
        //get info
        public override string GetNodeDetails()
        {
			return this.variableOrigin.GetInfoText() + ": " + this.floatOperator.ToString() + " " + this.key.GetInfoText();
        }
    }
}
