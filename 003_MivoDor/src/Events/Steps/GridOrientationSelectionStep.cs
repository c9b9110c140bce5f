/*
 * Event step that makes each combatant of combatantObject choose its grid orientation in turn. It
 * passes RotateNext as the callback, so the next combatant starts only when the previous choice
 * completes. Once the list is used up, RotateNext finishes the step stored in baseEvent.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Grid Orientation Selection", "Calls the orientation selection for a combatant.\n" +
		"AI controlled combatants (e.g. enemies) will automatically select an orientation based on " +
		"their AI settings.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid", "Movement/Rotation")]
	public class GridOrientationSelectionStep : BaseEventStep
	{
		#region Fields
		
		[ORKEditorInfo(labelText = "Combatant")]
		public EventObjectSetting
			combatantObject = new EventObjectSetting();
		
		//Fields
		List<Combatant>
			list;
		int
			index = 0;
		BaseEvent
			baseEvent;
		#endregion
		
		public override void Execute(BaseEvent baseEvent)
		{
			this.list = this.combatantObject.GetCombatant(baseEvent);
			
			this.index = 0;
			
			if (this.list.Count > 0)
			{
				this.baseEvent = baseEvent;
				
				RotateNext();
			}
			else
			{
				baseEvent.StepFinished(this.next);
			}
		}
		
		public void RotateNext()
		{
			if (this.index < this.list.Count)
			{
				if (this.list[this.index] != null)
				{
					// index is incremented before ChooseGridOrientation runs, so a callback that
					// fires right away already moves on to the next combatant.
					this.list[this.index++].Battle.ChooseGridOrientation(RotateNext, true);
				}
				else
				{
					this.index++;
					RotateNext();
				}
			}
			else if (this.baseEvent != null)
			{
				this.baseEvent.StepFinished(this.next);
			}
		}
		
		public override string GetNodeDetails()
		{
			return combatantObject.GetInfoText();
		}
	}
}
