/*
 * Tests a quest task against a chosen status, with isValid flipping the expected outcome, and
 * builds a short description of that test. Check reads the player's quest list at call time, so
 * its result follows the current game state. GetInfoText only formats the configured fields and
 * does not query task status.
 */
using UnityEngine;
using System;

namespace MivoDor
{
	/// <summary>
	/// Check the status of a quest task.
	/// </summary>
	[Serializable]
	public class CheckQuestTaskStatus : BaseData
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public CheckQuestTaskStatus()
		{
			this.isValid = true;
			this.taskID = 0;
			this.type = QuestCheckType.Active;
		}
		
		[ORKEditorHelp("Is Valid", "The check must be valid.\nIf disabled, the check must be invalid.", ""),
			ORKEditorInfo(separator=true)]
		public bool isValid;
		[ORKEditorHelp("Quest Task", "Select the quest task that will be checked.", "")]
		public int taskID;
		
		[ORKEditorHelp("Check Status", "Select the status the task will be checked with:" +
					"\n- Inactive: The task is inactive (i.e. not yet added)." +
					"\n- Active: The task is active." +
					"\n- Finished: The task is finished." +
					"\n- Failed: The task failed." +
		               "\n- Not Added: The task's quest isn't added to the player's quest list.", "")]
		public QuestCheckType type;
		
		/// <summary>
		/// Check if the quest task status is valid.
		/// </summary>
		public bool Check()
		{
			// NotAdded is handled before any task lookup. It asks whether the task's quest is in
			// the player's quest list, and the != means that with isValid true the check passes
			// only when that quest is absent.
			if(QuestCheckType.NotAdded == this.type)
			{
				return ORK.Game.Quests.HasQuest(ORK.QuestTasks.Get
				                                (this.taskID).questID) != this.isValid;
			}
			// The task is looked up in the player's quest list, while the NotAdded branch above
			// reads the task's quest from ORK.QuestTasks.
			QuestTask Task = ORK.Game.Quests.GetTask(this.taskID);
			if(Task != null)
			{
				if(this.type == QuestCheckType.Inactive)
				{
					return Task.IsInactive() == this.isValid;
				}
				if(QuestCheckType.Active == this.type)
				{
					return Task.IsActive() == this.isValid;
				}
				if(QuestCheckType.Finished == this.type)
				{
					return Task.IsFinished() == this.isValid;
				}
				if(QuestCheckType.Failed == this.type)
				{
					return Task.IsFailed() == this.isValid;
				}
				// A check type not matched above fails whatever isValid is set to.
				return false;
			}
			// A task that is not found in the player's quest list never matches a status, so the
			// check passes only when isValid is false.
			return !this.isValid;
		}
		
		/// <summary>
		/// Gets the info text.
		/// </summary>
		public string GetInfoText()
		{
			// Example: with isValid false and type Failed, the text is "Not Failed: " followed by
			// the task name.
			return (this.isValid? "" : "Not ") + this.type.ToString() +
			      	": " + ORK.QuestTasks.GetName(this.taskID);
		}
	}
}
