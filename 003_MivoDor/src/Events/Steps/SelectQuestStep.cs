using System;
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Select Quest.
	/// </summary>
	[ORKEditorHelp("Select Quest", "Uses quests that are available to start or already added to " +
	              "the player's quest list as selected data.\n" +
	              "Quest nodes can use the quests stored in selected data.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Event/Selected Data", "Game/Quest")]
	public class SelectQuestStep : BaseEventStep
	{
		/// <summary>
		/// The selected data.
		/// </summary>
		public EventSelectedData selectedData = new EventSelectedData();
		
		/// <summary>
		/// The type of the change for the quest list.
		/// </summary>
		[ORKEditorHelp("Change Type", "Select how the selected data will be changed:\n" +
		              "- Add: The abilities will be added to the selected data.\n- Remove: " +
		              "The abilities will be removed from the selected data.\n- " + 
		              "Clear: The selected data will be cleared.\n- " +
		              "Set: The abilities will be set as selected data, removing previous data.", "")]
		[ORKEditorInfo(separator=true)]
		public ListChangeType changeType = ListChangeType.Set;
		
		/// <summary>
		/// Should quests be used that are not added to the player's quest list?
		/// </summary>
        [ORKEditorHelp("Use Available Quests", "Uses quests that are available to start.\n" +
		              "I.e. quests that are not currently added to the player's quest list.\n" +
		              "If disabled, uses quests that are already added to the player's quest list.", "")]
		[ORKEditorInfo(separator=true, labelText="Quest Settings")]
		[ORKEditorLayout("changeType", ListChangeType.Clear, elseCheckGroup=true)]
		public bool useAvailableQuests = true;
		
		/// <summary>
		/// Ignore the requirements for the quests.
		/// </summary>
        [ORKEditorHelp("Ignore Requirements", "The quest's requirements will be ignored.", "")]
		[ORKEditorLayout("useAvailableQuests", true)]
		public bool ignoreRequirements = false;
		
		/// <summary>
		/// Should inactive quests be added to the list?
		/// </summary>
		[ORKEditorHelp("Add Inactive", "Inactive quests will be added to the list.", "")]
		[ORKEditorInfo(separator=true)]
		[ORKEditorLayout(elseCheckGroup=true)]
		public bool addInactive = true;
		
		/// <summary>
		/// Should active quests be added to the list?
		/// </summary>
		[ORKEditorHelp("Add Active", "Active quests will be added to the list.", "")]
		public bool addActive = true;
		
		/// <summary>
		/// Should finished quests be added to the list?
		/// </summary>
		[ORKEditorHelp("Add Finished", "Finished quests will be added to the list.", "")]
		public bool addFinished = true;
		
		/// <summary>
		/// Should failed quests be added to the list?
		/// </summary>
		[ORKEditorHelp("Add Failed", "Failed quests will be added to the list.", "")]
		[ORKEditorLayout(endCheckGroup=true)]
		public bool addFailed = true;
		
		/// <summary>
		/// Filter the type with the selected type.
		/// </summary>
		[ORKEditorHelp("Limit Quest Type", "Limit the quests to a defined quest type.", "")]
		[ORKEditorInfo(separator=true)]
		public bool limitQuestType = false;
		
		/// <summary>
		/// The quest type ID.
		/// </summary>
		[ORKEditorHelp("Quest Type", "Select the quest type that will be used to limit the quests.", "")]
		[ORKEditorInfo(ORKDataType.QuestTypes)]
		[ORKEditorLayout("limitQuestType", true)]
		public int questTypeID = 0;
		
		/// <summary>
		/// Use the sub-types of the quest type.
		/// </summary>
        [ORKEditorHelp("Use Sub-Types", "The sub-types of the defined quest type will also be used.", "")]
		[ORKEditorLayout(endCheckGroup=true)]
		public bool useSubTypes = true;
		
		/// <summary>
		/// Execute step.
		/// </summary>
		/// <param name="baseEvent">Event.</param>
		public override void Execute (BaseEvent baseEvent)
		{
			// Clear ignores all quest settings and only empties the selected data under the
			// current key.
			if(ListChangeType.Clear == this.changeType)
			{
				this.selectedData.Clear(baseEvent, this.selectedData.key.GetValue(baseEvent));
			}
			else if(this.useAvailableQuests)
			{
				// Available quests are those not yet in the player's quest list; the inactive,
				// active, finished and failed flags are not used on this path, while
				// ignoreRequirements is.
				this.selectedData.Change(baseEvent, ORK.Game.Quests.GetAvailableQuests(this.useSubTypes,
                    this.limitQuestType ? this.questTypeID : -1, this.ignoreRequirements), this.changeType);
			}
			else
			{
				// Quests already in the player's list are filtered by the four state flags; if all
				// four are off, none are returned and Set leaves the selected data empty.
				this.selectedData.Change(baseEvent, ORK.Game.Quests.GetQuestsByType(this.useSubTypes,
                    this.limitQuestType ? this.questTypeID : -1, 
				    this.addInactive, this.addActive, this.addFinished, this.addFailed), this.changeType);
			}
			// The step always goes to the next step, whether or not any quests were found.
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// Node text shows whether available or added quests are used and, if limited, the
			// quest type's name.
			return this.selectedData.GetInfoText() + " " + this.changeType + 
				(ListChangeType.Clear == this.changeType ? "" : 
				(this.useAvailableQuests ? " available" : " added") + 
				(this.limitQuestType ? " " + ORK.QuestTypes.GetName(this.questTypeID) : ""));
		}
	}
}
