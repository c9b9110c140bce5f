using System;

namespace MivoDor
{
	/// <summary>
	/// Groups the quest type, quest and task status checks. Each list is combined by its own
	/// all-or-one setting, and the three results must all pass.
	/// </summary>
	[Serializable]
	public class QuestCondition : BaseData
	{
		/// <summary>
		/// The lists start empty, not null, and each mode starts as All. A new condition therefore
		/// passes Check.
		/// </summary>
		public QuestCondition()
		{
			this.neededQuestTypes = Needed.All;
			this.questTypeStatus = new CheckQuestTypeStatus[0];
			this.neededQuests = Needed.All;
			this.questStatus = new CheckQuestStatus[0];
			this.neededTasks = Needed.All;
			this.taskStatus = new CheckQuestTaskStatus[0];
		}

		[
		ORKEditorHelp("Needed (Quest Types)", "Either all or just one of the quest type conditions needs to be valid.", ""),
		ORKEditorInfo(isEnumToolbar=true, labelText="Quest Type Status Conditions", toolbarWidth=75)
		]
		public Needed neededQuestTypes;

		public CheckQuestTypeStatus[] questTypeStatus;

		[
		ORKEditorHelp("Needed (Quests)", "Either all or just one of the quest conditions needs to be valid.", ""),
		ORKEditorInfo(separator=true, isEnumToolbar=true, labelText="Quest Status Conditions", toolbarWidth=75)
		]
		public Needed neededQuests;

		public CheckQuestStatus[] questStatus;

		[
		ORKEditorHelp("Needed (Tasks)", "Either all or just one of the task conditions needs to be valid.", ""),
		ORKEditorInfo(separator=true, isEnumToolbar=true, labelText="Task Status Conditions", toolbarWidth=75)
		]
		public Needed neededTasks;

		public CheckQuestTaskStatus[] taskStatus;

		/// <summary>
		/// Gets a value indicating whether this instance has values, or is empty / not defined.
		/// </summary>
		/// <value><c>true</c> is the condition contains values; otherwise, <c>false</c>.</value>
		public bool Has
		{
			get
			{
				return this.questTypeStatus != null && this.questTypeStatus.Length != 0 ||
					this.questStatus != null && this.questStatus.Length != 0 ||
					this.taskStatus != null && this.taskStatus.Length != 0;
			}
		}

		/// <summary>
		/// Checks the conditions.
		/// </summary>
		/// <returns><c>true</c>, if conditions are met, <c>false</c> otherwise.</returns>
		public bool Check()
		{
			// This short-circuits. Once one group fails, the later groups are not evaluated.
			return this.CheckQuestTypes() && this.CheckQuests() && this.CheckTasks();
		}

		/// <summary>
		/// Checks the quest type status conditions.
		/// </summary>
		/// <returns><c>true</c>, if conditions are met, <c>false</c> otherwise.</returns>
		public bool	CheckQuestTypes()
		{
			// An empty or null list always passes, even in One mode.
			if(this.questTypeStatus == null || this.questTypeStatus.Length == 0)
			{
				return true;
			}
			// In All mode this stops at the first failing check. In One mode it stops at the first
			// passing check.
			for(int i=0; i<this.questTypeStatus.Length; i++)
			{
				if(this.questTypeStatus[i].Check())
				{
					if(Needed.One == this.neededQuestTypes)
					{
						return true;
					}
				}
				else if(this.neededQuestTypes == Needed.All)
				{
					return false;
				}
			}
			//all fullfilled
			if(Needed.All == this.neededQuestTypes)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks the quest status conditions.
		/// </summary>
		/// <returns><c>true</c>, if conditions are met, <c>false</c> otherwise.</returns>
		public bool	CheckQuests()
		{
			// Same rules as CheckQuestTypes: empty passes, All stops on the first failure, One
			// stops on the first success.
			if(this.questStatus == null || this.questStatus.Length == 0)
			{
				return true;
			}
			for(int i=0; i<this.questStatus.Length; i++)
			{
				if(this.questStatus[i].Check())
				{
					if(Needed.One == this.neededQuests)
					{
						return true;
					}
				}
				else if(this.neededQuests == Needed.All)
				{
					return false;
				}
			}
			//all fullfilled
			if(Needed.All == this.neededQuests)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks the task status conditions.
		/// </summary>
		/// <returns><c>true</c>, if conditions are met, <c>false</c> otherwise.</returns>
		public bool CheckTasks()
		{
			// Same rules as CheckQuestTypes, applied to task status checks.
			if(this.taskStatus == null || this.taskStatus.Length == 0)
			{
				return true;
			}
			for(int i=0; i<this.taskStatus.Length; i++)
			{
				if(this.taskStatus[i].Check())
				{
					if(Needed.One == this.neededTasks)
					{
						return true;
					}
				}
				else if(this.neededTasks == Needed.All)
				{
					return false;
				}
			}
			//all fullfilled
			if(Needed.All == this.neededTasks)
			{
				return true;
			}
			return false;
		}
	}
}
