/*
 * Tests one quest against a chosen status and can invert the result; GetInfoText renders the same
 * settings as a short label.
 */
using System;

namespace MivoDor
{
	[Serializable]
	public class CheckQuestStatus : BaseData
	{
		/// <summary>
		/// Defaults to a non-inverted Active check on quest ID 0.
		/// </summary>
		public CheckQuestStatus()
		{
			this.isValid = true;
			this.questID = 0;
			this.type = QuestCheckType.Active;
		}

		[
		ORKEditorHelp("Is Valid", "The check must be valid.\nIf disabled, the check must be invalid.", ""),
		ORKEditorInfo(separator=true)
		]
		public bool isValid;
		[ORKEditorHelp("Quest", "Select the quest that will be checked.", "")]
		public int questID;
		[ORKEditorHelp("Check Status", "Select the status the quest will be checked with:\n- Inactive: The quest is inactive.\n- Active: The quest is active.\n- Finished: The quest is finished.\n- Failed: The quest failed.\n- Not Added: The quest isn't added to the player's quest list.", "")]
		public QuestCheckType type;

		/// <summary>
		/// Checks this condition.
		/// </summary>
		/// <returns><c>true</c>, if condition was met, <c>false</c> otherwise.</returns>
		public bool Check()
		{
			// Not Added only asks whether the quest is in the player's list, so it passes with
			// isValid true when the quest is absent.
			if(QuestCheckType.NotAdded == this.type)
			{
				return (ORK.Game.Quests.HasQuest(this.questID) != this.isValid);
			}
			Quest quest = ORK.Game.Quests.GetQuest(this.questID);
			if(quest != null)
			{
				if(this.type == QuestCheckType.Inactive)
				{
					return (quest.IsInactive() == this.isValid);
				}
				if(QuestCheckType.Active == this.type)
				{
					return (quest.IsActive() == this.isValid);
				}
				if(QuestCheckType.Finished == this.type)
				{
					return (quest.IsFinished() == this.isValid);
				}
				if(QuestCheckType.Failed == this.type)
				{
					return (quest.IsFailed() == this.isValid);
				}
			}
			else if(!this.isValid)
			{
				// A quest missing from the list holds no status, so only an inverted check passes.
				return true;
			}
			// Reached when the quest is missing and isValid is true, or when type matches none of
			// the four status branches.
			return false;
		}
		public string GetInfoText()
		{
			// Example: isValid false with type Finished gives "Not Finished: " followed by the
			// quest name.
			return (this.isValid?"":"Not ") + this.type.ToString() + ": " + ORK.Quests.GetName(this.questID);
		}
	}
}
