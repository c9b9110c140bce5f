/*
 * Sets the box ID of the Item Collector component on each game object that the step's object
 * setting resolves, then continues with the next step. Only collectors whose collection type is
 * Box are changed; null objects, objects without the component and other collection types are
 * skipped.
 */
using System.Collections.Generic;
using MivoDor.Behaviours;
using UnityEngine;

namespace MivoDor.Events.Steps
{
	[ORKNodeInfo("Game/Item Box")]
	[ORKEditorHelp("Change Item Box ID", "Changes the box ID of a 'Box' collection type 'Item Collector' " +
		"component on a game object.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	public class ChangeItemBoxIDStep : BaseEventStep
	{
		[ORKEditorInfo(labelText = "Box ID", instanceCallback = "button:newboxid")]
		public EventString boxID = new EventString();
		
		[ORKEditorInfo(separator = true, labelText = "Item Box Object")]
		public EventObjectSetting onObject = new EventObjectSetting();

		
		public ChangeItemBoxIDStep()
		{

		}

		public override void Execute(BaseEvent baseEvent)
		{
			List<GameObject> objs = this.onObject.GetObject(baseEvent);
			for (int i = 0; i < objs.Count; i++)
			{
				if (objs[i] != null)
				{
					ItemCollector ic = objs[i].GetComponent<ItemCollector>();
					// GetComponent returns null when the object has no Item Collector, so both
					// checks guard the assignment.
					if (ic != null && ic.collectionType == CollectionType.Box)
					{
						// The box ID string is evaluated separately for each matching object.
						ic.boxID = this.boxID.GetValue(baseEvent);
					}
				}
			}
			
			baseEvent.StepFinished(this.next);
		}

        public override string GetNodeDetails()
        {
			return this.onObject.GetInfoText() + ": " + this.boxID.GetInfoText();
        }
    }
}
