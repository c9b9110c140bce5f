/*
 * Event step that switches the move AI use mode of each combatant picked by the event's object
 * setting. The new mode is either the fixed mode chosen in the editor or, when restoring, the mode
 * stored in that move AI's own settings. Execute walks the combatant list once and then finishes
 * the step so the event continues. GetNodeDetails shows the target followed by the mode or
 * "Restore".
 */
using System;
using System.Collections.Generic;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
   	[ORKEditorHelp("Change Move AI Mode", "Changes the use mode of a combatant's move AI.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Movement/Move AI", "Combatant/Move AI")]
    public class ChangeMoveAIModeStep : BaseEventStep
    {
		[ORKEditorHelp("Restore Default", "Restore the default use mode of the move AI (defined in the settings).", "")]
        public bool restore = false;

		[ORKEditorHelp("Use Mode", "Select the use mode of the move AI:\n- Auto: Automatically uses the different behaviours (e.g. hunting, fleeing).\n- Idle: Forces idle mode, only following waypoints (if used).\n- Hunt: Forces hunting.\n- Flee: Forces fleeing.\n- Caution: Forces caution.\n- Protect: Forces protecting group members.", "")]
        [ORKEditorLayout("restore", false, endCheckGroup = true)]
        public MoveAIUseMode useMode = MoveAIUseMode.Auto;
		
        [ORKEditorInfo(separator = true, labelText = "Combatant")]
        public EventObjectSetting usedObject = new EventObjectSetting();
		
		
		//CONSTRUCTOR//
		public ChangeMoveAIModeStep(){}

        //execute node
		public override void Execute(BaseEvent baseEvent)
        {
            List<Combatant> combatant = this.usedObject.GetCombatant(baseEvent);
            for(int i = 0; i < combatant.Count; i++)
            {
                // Combatants that are null or have no move AI are skipped without stopping the
                // step, so the remaining combatants are still changed.
                if(combatant[i] != null && combatant[i].Object.MoveAI != null)
                {
					combatant[i].Object.MoveAI.UseMode = this.restore
						? combatant[i].Object.MoveAI.settings.useMode : this.useMode;
                }
            }

            baseEvent.StepFinished(next);
        }

		//stop uses
		public override bool ExecuteOnStop
		{
			// Returns true for every instance, so this step always answers yes when the event
			// system checks ExecuteOnStop.
			get
			{
				return true;
			}
		}

        //get info
        public override string GetNodeDetails()
        {
			return this.usedObject.GetInfoText() + (this.restore ? ": Restore" : ": " + this.useMode.ToString());
        }
    }
}
