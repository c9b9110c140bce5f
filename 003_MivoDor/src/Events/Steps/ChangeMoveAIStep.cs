/*
 * Event step that swaps the move AI of each combatant selected by the object setting. The new AI
 * is either the one chosen by moveID or, when restoring, that combatant's originalMoveID. Null
 * combatants and combatants without a move AI are skipped, and the step then passes control to the
 * next step.
 */
using System;
using System.Collections.Generic;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
   	[ORKEditorHelp("Change Move AI", "Changes the move AI used by a combatant.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Movement/Move AI", "Combatant/Move AI")]
    public class ChangeMoveAIStep : BaseEventStep
    {
		[ORKEditorHelp("Restore Move AI", "Restore the move AI to the one originally used by the combatant.", "")]
        public bool restore = false;
		
		[ORKEditorHelp("Move AI", "Select the move AI that will be used.", "")]
        [ORKEditorLayout("restore", false, endCheckGroup = true)]
        public int moveID = 0;

        [ORKEditorInfo(separator = true, labelText = "Combatant")]
        public EventObjectSetting usedObject = new EventObjectSetting();
		
		
		//CONSTRUCTOR//
		public ChangeMoveAIStep(){}

        //execute node
		public override void Execute(BaseEvent baseEvent)
        {
            List<Combatant> combatant = this.usedObject.GetCombatant(baseEvent);
            for(int i = 0; i < combatant.Count; i++)
            {
                if(combatant[i] != null && combatant[i].Object.MoveAI != null)
                {
					// With restore enabled, moveID is ignored and the ID read from the combatant's
					// own MoveAI is passed to ChangeMoveAI.
					combatant[i].Object.MoveAI.ChangeMoveAI(this.restore ? combatant[i].Object.MoveAI.originalMoveID : this.moveID);
                }
            }

            baseEvent.StepFinished(next);
        }

		//stop uses
		public override bool ExecuteOnStop
		{
			get
			{
				return true;
			}
		}

        //get info
        public override string GetNodeDetails()
        {
			// The label looks up the move AI name from moveID and shows it only when restore is
			// off.
			return this.usedObject.GetInfoText() + (this.restore ? ": Restore" : ": " + ORK.MoveAIs.GetName(this.moveID));
        }
    }
}
