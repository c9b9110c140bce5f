namespace MivoDor
{
	using System;

	/// <summary>
	/// Condition check class that checks if a quest of a certain type has a called status.
	/// </summary>
	[Serializable]
	public class CheckQuestTypeStatus : BaseData
	{
		[ORKEditorHelp("Is Valid", "The check must be valid.\nIf disabled, the check" +
						" must be invalid.", "")]
		[ORKEditorInfo(separator = true)]
		public bool isValid = true;
		[ORKEditorHelp("Quest Type", "Select the quest type that will be checked.", "")]
		[ORKEditorInfo(ORKDataType.QuestTypes)]
		public int typeID = 0;
		[ORKEditorHelp("Use Sub-Types", "The sub-types of the defined quest type will " +
						"also be checked.", "")]
		public bool useSubTypes = true;
		[ORKEditorHelp("Check Status", "Select the status the quests will be checked " +
						"with:" +
						"\n- Inactive: A quest is inactive." +
						"\n- Active: A quest is active." +
						"\n- Finished: A quest is finished." +
						"\n- Failed: A quest failed." +
						"\n- Not Added: No quest of the quest type is added to the " +
						"player's quest list.", "")]
		public QuestCheckType type = QuestCheckType.Active;

		/// <summary>
		/// Initializes a new instance of the MivoDor.CheckQuestTypeStatus class.
		/// </summary>
		public CheckQuestTypeStatus()
		{

		}

		/// <summary>
		/// Checks if the condition matches.
		/// </summary>
		/// <returns><c>true</c>, if check succeeded, <c>false</c> otherwise.</returns>
		public bool Check()
		{
			// NotAdded asks for quests in any of the four states and compares with !=. With
			// isValid set, the check passes only when no quest of the type exists.
			if (QuestCheckType.NotAdded == this.type)
			{
				return ORK.Game.Quests.HasType(this.useSubTypes, this.typeID, true, true, true, true)
					!= this.isValid;
			}
			else if (this.type == QuestCheckType.Inactive)
			{
				// The four flags follow the order inactive, active, finished, failed, as the
				// branches below show.
				return ORK.Game.Quests.HasType(this.useSubTypes, this.typeID,
					true, false, false, false) == this.isValid;
			}
			else if (QuestCheckType.Active == this.type)
			{
				return ORK.Game.Quests.HasType(this.useSubTypes, this.typeID,
					false, true, false, false) == this.isValid;
			}
			else if (QuestCheckType.Finished == this.type)
			{
				return ORK.Game.Quests.HasType(this.useSubTypes, this.typeID,
					false, false, true, false) == this.isValid;
			}
			else if (QuestCheckType.Failed == this.type)
			{
				return ORK.Game.Quests.HasType(this.useSubTypes, this.typeID,
					false, false, false, true) == this.isValid;
			}
			// A check type not handled above always fails, whatever isValid says.
			return false;
		}

		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <returns>Returns the info text.</returns>
		public string GetInfoText()
		{
			// Produces e.g. "Not Active: " followed by the quest type name when isValid is false.
			return (this.isValid==true ? "" : "Not ")
				+ this.type.ToString() + ": "
				+ ORK.QuestTypes.GetName(this.typeID);
		}
	}
}
