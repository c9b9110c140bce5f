using System;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The layout for a quest is used to display the information of a quest.
	/// </summary>
	public class QuestLayout : BaseData
	{
        /// <summary>
        /// Show a custom title instead of the default defined in the used <see cref="GUIBoxSetting"/>.
        /// </summary>
        [ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
        [ORKEditorInfo(labelText = "Title")]
        public bool useTitle = false;
        /// <summary>
        /// The title of the information box.
        /// </summary>
        [ORKEditorHelp("Title", "The title of the information box.", "")]
        [ORKEditorInfo(expandWidth = true, label = new string[] { "%n = quest name, %sn = quest short name, %d = quest description, %i = quest icon",
			"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon" })]
		[ORKEditorArray(ORKDataType.String)]
        [ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
        public string[] title;
        
        /// <summary>
        /// Use a custom text to display the information.
        /// </summary>
        [ORKEditorHelp("Text", "The text that will be displayed.", "")]
        [ORKEditorInfo("Content", "Define the text that will be used to display a quest.\nYou can add the list of tasks (e.g. %tac for all active tasks) and rewards (%r) using text codes. The text codes will be replaced with the defined task/reward texts.", "", labelText = "Text", isTextArea=true, endFoldout=true,
			label = new string[] { "%n = quest name, %sn = quest short name, %d = quest description, %i = quest icon, %t = quest text",
			"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
			"%tal = all tasks, %tac = active tasks, %tin = inactive tasks",
			"%tfi = finished tasks, %tfa = failed tasks",
			"%ral = all rewards, %rex = experience rewards, %rit = item rewards"})]
		[ORKEditorArray(ORKDataType.String)]
        public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%n\n%d\n\nTasks\n%tac\n\nRewards\n%ral");

        /// <summary>
        /// Is each reward displayed in one new line?
        /// </summary>
        [ORKEditorHelp("Line Separation", "Rewards will be in separate lines.\nIf disabled, you can define a separator.", "")]
        [ORKEditorInfo("Reward Settings", "The text that will be used to display a reward.\nThis text will be added for each reward of a quest - rewards from quest tasks are not included.", "")]
		public bool rewardSepLine = true;
        /// <summary>
        /// Define a separator, which will be added between each reward text parameter.
        /// </summary>
        [ORKEditorHelp("Separator", "Define the separator between two rewards.", "")]
        [ORKEditorInfo(expandWidth = true)]
        [ORKEditorLayout("rewardSepLine", false, endCheckGroup = true)]
        public string rewardSeparator = ", ";
		/// <summary>
		/// The text that will be used to display an item reward.
		/// This text will be added for each item reward of a quest.
		/// </summary>
        [ORKEditorHelp("Reward Text", "The text that will be used to display a reward.\nThis text will be added for each reward of a quest - rewards from quest tasks are not included.", "")]
        [ORKEditorInfo(labelText = "Reward Text", isTextArea=true, separator=true,
			label = new string[] { "%n = reward name, %sn = reward short name, %d = reward description, %i = reward icon", "% = quantity" })]
		[ORKEditorArray(ORKDataType.String)]
        public string[] rewardText = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%n (%)");

        /// <summary>
        /// Use a custom text to display item rewards.
        /// </summary>
        [ORKEditorHelp("Use Item Text", "Use a different text to display item rewards.", "")]
        [ORKEditorInfo(labelText = "Item Reward Text", separator=true)]
        public bool useItemReward = false;
		/// <summary>
		/// The text that will be used to display an item reward.
		/// This text will be added for each item reward of a quest.
		/// </summary>
        [ORKEditorHelp("Item Reward Text", "The text that will be used to display an item reward.\nThis text will be added for each item reward of a quest.", "")]
        [ORKEditorInfo(isTextArea=true, endFoldout=true,
			label = new string[] { "%n = reward name, %sn = reward short name, %d = reward description, %i = reward icon", "% = quantity" })]
		[ORKEditorArray(ORKDataType.String)]
        [ORKEditorLayout("useItemReward", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
        public string[] itemRewardText;

        /// <summary>
        /// Is each task displayed in one new line?
        /// </summary>
        [ORKEditorHelp("Line Separation", "Tasks will be in separate lines.\nIf disabled, you can define a separator.", "")]
        [ORKEditorInfo("Task Settings", "The text that will be used to display a task.\nThis text will be added for each task of a quest - you can use different texts for inactive, active, finished ans failed tasks.", "")]
        public bool taskSepLine = true;
        /// <summary>
        /// Define a separator, which will be added between each task text parameter.
        /// </summary>
        [ORKEditorHelp("Separator", "Define the separator between two tasks.", "")]
        [ORKEditorInfo(expandWidth = true)]
        [ORKEditorLayout("taskSepLine", false, endCheckGroup = true)]
        public string taskSeparator = ", ";
        /// <summary>
        /// The text that will be used to display a task.
        /// This text will be added for each task of a quest.
        /// </summary>
        [ORKEditorHelp("Task Text", "The text that will be used to display a task.\nThis text will be added for each task of a quest.", "")]
        [ORKEditorInfo(labelText = "Task Text", isTextArea=true, separator=true,
            label = new string[] { "%n = task name, %sn = task short name, %d = task description, %i = task icon", "%rfi = finish requirements" })]
        [ORKEditorArray(ORKDataType.String)]
        public string[] taskText = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%n");

        /// <summary>
        /// Use a custom text to display inactive tasks.
        /// </summary>
        [ORKEditorHelp("Use Inactive Text", "Use a different text to display inactive tasks.", "")]
        [ORKEditorInfo(labelText = "Inactive Task Text", separator=true)]
        public bool useInactive = false;
        /// <summary>
        /// The text that will be used to display an inactive task.
        /// This text will be added for each inactive task of a quest.
        /// </summary>
        [ORKEditorHelp("Inactive Task Text", "The text that will be used to display an inactive task.\nThis text will be added for each inactive task of a quest.", "")]
        [ORKEditorInfo(isTextArea=true,
            label = new string[] { "%n = task name, %sn = task short name, %d = task description, %i = task icon", "%rfi = finish requirements" })]
        [ORKEditorArray(ORKDataType.String)]
        [ORKEditorLayout("useInactive", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
        public string[] inactiveText;

        /// <summary>
        /// Use a custom text to display finished tasks.
        /// </summary>
        [ORKEditorHelp("Use Finished Text", "Use a different text to display finished tasks.", "")]
        [ORKEditorInfo(labelText = "Finished Task Text", separator=true)]
        public bool useFinished = false;
        /// <summary>
        /// The text that will be used to display an finished task.
        /// This text will be added for each finished task of a quest.
        /// </summary>
        [ORKEditorHelp("Finished Task Text", "The text that will be used to display a finished task.\nThis text will be added for each finished task of a quest.", "")]
        [ORKEditorInfo(isTextArea=true,
            label = new string[] { "%n = task name, %sn = task short name, %d = task description, %i = task icon", "%rfi = finish requirements" })]
        [ORKEditorArray(ORKDataType.String)]
        [ORKEditorLayout("useFinished", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
        public string[] finishedText;

        /// <summary>
        /// Use a custom text to display failed tasks.
        /// </summary>
        [ORKEditorHelp("Use Failed Text", "Use a different text to display failed tasks.", "")]
        [ORKEditorInfo(labelText = "Failed Task Text", separator=true)]
        public bool useFailed = false;
        /// <summary>
        /// The text that will be used to display an failed task.
        /// This text will be added for each failed task of a quest.
        /// </summary>
        [ORKEditorHelp("Failed Task Text", "The text that will be used to display a failed task.\nThis text will be added for each failed task of a quest.", "")]
        [ORKEditorInfo(isTextArea=true, endFoldout=true,
            label = new string[] { "%n = task name, %sn = task short name, %d = task description, %i = task icon", "%rfi = finish requirements" })]
        [ORKEditorArray(ORKDataType.String)]
        [ORKEditorLayout("useFailed", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
        public string[] failedText;

        /// <summary>
        /// Is each requirement displayed in one new line?
        /// </summary>
        [ORKEditorHelp("Line Separation", "Requirements will be in separate lines.\nIf disabled, you can define a separator.", "")]
        [ORKEditorInfo("Requirement Settings", "The text that will be used to display a task's finish requirements.\nThis text will be added for each finish requirement (items and enemy kills) of a task.", "")]
        public bool reqSepLine = true;
        /// <summary>
        /// Define a separator, which will be added between each requirement text parameter.
        /// </summary>
        [ORKEditorHelp("Separator", "Define the separator between two requirements.", "")]
        [ORKEditorInfo(expandWidth = true)]
        [ORKEditorLayout("reqSepLine", false, endCheckGroup = true)]
        public string reqSeparator = ", ";
        /// <summary>
        /// The text that will be used to display a finish requirement.
        /// This text will be added for each finish requirement (item and enemy) of a quest.
        /// </summary>
        [ORKEditorHelp("Requirement Text", "The text that will be used to display a finish requirement.\nThis text will be added for each finish requirement (items and enemy kills) of a task.", "")]
        [ORKEditorInfo(labelText = "Requirement Text", isTextArea=true, separator=true, endFoldout=true,
            label = new string[] { "%n = name, %sn = short name, %d = description, %i = icon", 
				"% = quantity, %m = needed quantity" })]
        [ORKEditorArray(ORKDataType.String)]
        public string[] reqText = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%n %/%m");

		/// <summary>
		/// Creates a new QuestLayout instance.
		/// </summary>
		public QuestLayout()
		{
		}
		
		/// <summary>
		/// Gets the texts for the information box.
		/// </summary>
		/// <param name="combatant">The combatant the content will be shown for.</param>
		/// <param name="quest">The quest data set.</param>
		/// <param name="tmpTitle">Parameter for the information box title.</param>
		/// <param name="tmpText">Parameter for the information box text.</param>
		public void GetContent(Combatant combatant, Quest quest, ref string tmpTitle, ref string tmpText)
		{
			if(quest != null)
			{
				// The quest type is looked up once and used for both the title and the text.
				QuestType type = ORK.QuestTypes.Get(quest.Setting.questTypeID);

                // title
				if(this.useTitle)
				{
					// The title uses the current language's entry. The type codes %tn, %tsn, %td
					// and %ti are replaced after the quest codes. %n and %sn cannot collide, since
					// "%sn" does not contain "%n".
					tmpTitle = this.title[ORK.Game.Language]
                        .Replace("%n", quest.GetName())
                        .Replace("%sn", quest.GetShortName())
                        .Replace("%d", quest.GetDescription())
						.Replace("%i", quest.GetIconTextCode())
						.Replace("%tn", type.GetName()).Replace("%tsn", type.GetShortName())
						.Replace("%td", type.GetDescription()).Replace("%ti", type.GetIconTextCode());
				}
				
				// text
				tmpText = this.text[ORK.Game.Language]
                    .Replace("%n", quest.GetName())
                    .Replace("%sn", quest.GetShortName())
                    .Replace("%d", quest.GetDescription())
					.Replace("%tn", type.GetName()).Replace("%tsn", type.GetShortName()).Replace("%td", type.GetDescription())
					;
				// Each task list is built only when its code appears in the text. This avoids
				// building lists that would be thrown away.
				if(tmpText.Contains("%tal"))
				{
					tmpText = tmpText.Replace("%tal", this.GetTaskListText(quest.GetTasks()));
				}
				if(tmpText.Contains("%tac"))
				{
					tmpText = tmpText.Replace("%tac", this.GetTaskListText(quest.GetTasks(QuestStatusType.Active)));
				}
				if(tmpText.Contains("%tin"))
				{
					tmpText = tmpText.Replace("%tin", this.GetTaskListText(quest.GetTasks(QuestStatusType.Inactive)));
				}
				if(tmpText.Contains("%tfi"))
				{
					tmpText = tmpText.Replace("%tfi", this.GetTaskListText(quest.GetTasks(QuestStatusType.Finished)));
				}
				if(tmpText.Contains("%tfa"))
				{
					tmpText = tmpText.Replace("%tfa", this.GetTaskListText(quest.GetTasks(QuestStatusType.Failed)));
				}
				// Only one reward code is handled per text. %ral takes precedence over %rex, and
				// %rex over %rit.
				if(tmpText.Contains("%ral"))
				{
					tmpText = tmpText.Replace("%ral", this.GetRewardListText(combatant, quest.Setting.reward, true, true));
				}
				else if(tmpText.Contains("%rex"))
				{
					tmpText = tmpText.Replace("%rex", this.GetRewardListText(combatant, quest.Setting.reward, true, false));
				}
				else if(tmpText.Contains("%rit"))
				{
					tmpText = tmpText.Replace("%rit", this.GetRewardListText(combatant, quest.Setting.reward, false, true));
				}
				// %ti and %t are replaced last, after all %tal, %tac, %tin, %tfi and %tfa codes
				// are gone. Replacing %t earlier would break those codes, turning "%tac" into the
				// quest text followed by "ac". %ti must also go before %t, and before %i, because
				// "%ti" contains "%t".
				tmpText = tmpText.Replace("%ti", type.GetIconTextCode())
					.Replace("%t", quest.GetText()).Replace("%i", quest.GetIconTextCode());
			}
		}

		/// <summary>
		/// Creates the string of a list of task names.
		/// </summary>
		/// <param name="tasks">The list of tasks.</param>
		/// <returns>The created string.</returns>
		protected string GetTaskListText(System.Collections.Generic.List<QuestTask> tasks)
		{
			// Returns an empty string for an empty task list.
			string tmp = "";
			for(int i = 0; i < tasks.Count; i++)
			{
				// The separator goes only between tasks. Three tasks with line separation give
				// "A\nB\nC".
				if(i > 0)
				{
					tmp += this.taskSepLine ? "\n" : this.taskSeparator;
				}
				// The status checks run in a fixed order: inactive, finished, failed. A task whose
				// status text is disabled falls back to taskText.
				if(this.useInactive && tasks[i].IsInactive())
				{
					tmp += this.inactiveText[ORK.Game.Language]
						.Replace("%n", tasks[i].GetName()).Replace("%sn", tasks[i].GetShortName())
						.Replace("%d", tasks[i].GetDescription()).Replace("%i", tasks[i].GetIconTextCode());
					// This searches the whole accumulated string. Codes from earlier tasks were
					// already replaced, so only the current task's %rfi can remain.
					if(tmp.Contains("%rfi"))
					{
						tmp = tmp.Replace("%rfi", this.GetRequirementListText(tasks[i]));
					}
				}
				else if(this.useFinished && tasks[i].IsFinished())
				{
					tmp += this.finishedText[ORK.Game.Language]
						.Replace("%n", tasks[i].GetName()).Replace("%sn", tasks[i].GetShortName())
						.Replace("%d", tasks[i].GetDescription()).Replace("%i", tasks[i].GetIconTextCode());
					if(tmp.Contains("%rfi"))
					{
						tmp = tmp.Replace("%rfi", this.GetRequirementListText(tasks[i]));
					}
				}
				else if(this.useFailed && tasks[i].IsFailed())
				{
					tmp += this.failedText[ORK.Game.Language]
						.Replace("%n", tasks[i].GetName()).Replace("%sn", tasks[i].GetShortName())
						.Replace("%d", tasks[i].GetDescription()).Replace("%i", tasks[i].GetIconTextCode());
					if(tmp.Contains("%rfi"))
					{
						tmp = tmp.Replace("%rfi", this.GetRequirementListText(tasks[i]));
					}
				}
				else
				{
					tmp += this.taskText[ORK.Game.Language]
						.Replace("%n", tasks[i].GetName()).Replace("%sn", tasks[i].GetShortName())
						.Replace("%d", tasks[i].GetDescription()).Replace("%i", tasks[i].GetIconTextCode());
					if(tmp.Contains("%rfi"))
					{
						tmp = tmp.Replace("%rfi", this.GetRequirementListText(tasks[i]));
					}
				}
			}
			return tmp;
		}
		/// <summary>
		/// Creates the string of a list of finish requirements.
		/// </summary>
		/// <param name="task">The task instance.</param>
		/// <returns>The created string.</returns>
		protected string GetRequirementListText(QuestTask task)
		{
			string tmp = "";
            // j counts item entries already written, so the separator starts only from the second
            // item.
            int j = 0;
            for (int i = 0; i < task.Setting.finishRequirements.item.Length; i++)
            {
                if (j > 0)
                {
                    tmp += this.reqSepLine ? "\n" : this.reqSeparator;
                }
                IShortcut shortcut = task.Setting.finishRequirements.item[i].CreateShortcut();
                // Bare "%" is replaced last. Doing it earlier would consume the "%" of %n, %sn,
                // %d, %i and %m. With the default "%n %/%m", 3 of 5 wolves reads "Wolf 3/5".
                tmp += this.reqText[ORK.Game.Language].Replace("%n", shortcut.GetName()).Replace("%sn", shortcut.GetShortName())
                    .Replace("%d", shortcut.GetDescription()).Replace("%i", shortcut.GetIconTextCode())
                    .Replace("%m", shortcut.QuantityFormatted)
                    .Replace("%", shortcut.FormatQuantity(task.finishRequirements.item[i]));
                j++;
            }
			// Enemy kill entries come after item entries.
			for (int i = 0; i < task.Setting.finishRequirements.enemyKill.Length; i++)
			{
                // "tmp != \"\"" adds a separator when items were already written, even before the
                // first kill entry.
                if (i > 0 || tmp != "")
				{
                    tmp += this.reqSepLine ? "\n" : this.reqSeparator;
				}
                IContentSimple combatant = null;
                // The display name comes from the combatant type or the combatant, following the
                // same switch that Check uses.
                if (task.Setting.finishRequirements.enemyKill[i].useCombatantType)
                {
                    combatant = ORK.CombatantTypes.Get(task.Setting.finishRequirements.enemyKill[i].combatantTypeID);
                }
                else
                {
                    combatant = ORK.Combatants.Get(task.Setting.finishRequirements.enemyKill[i].combatantID);
                }
                if (combatant != null)
                {
					// %m is the required count and % is the task's current kill count, both
					// formatted with the global number formatting.
					tmp += this.reqText[ORK.Game.Language].Replace("%n", combatant.GetName()).Replace("%sn", combatant.GetShortName())
						.Replace("%d", combatant.GetDescription()).Replace("%i", combatant.GetIconTextCode())
						.Replace("%m", ORK.TextDisplaySettings.numberFormatting.FormatInt(task.Setting.finishRequirements.enemyKill[i].quantity))
						.Replace("%", ORK.TextDisplaySettings.numberFormatting.FormatInt(task.finishRequirements.enemyKill[i]));
				}
			}

			// Counter entries come last and are named after the scene object their sceneObjectID
			// refers to.
			for (int i = 0; i < task.Setting.finishRequirements.count.Length; i++)
			{
				// The separator rule matches the kill loop: separate from any earlier entry in
				// this or a previous group.
				if (i > 0 || tmp != "")
				{
					tmp += this.reqSepLine ? "\n" : this.reqSeparator;
				}
				SceneObject so = ORK.SceneObjects.Get(task.Setting.finishRequirements.count[i].sceneObjectID);
				if (so != null)
				{
					tmp += this.reqText[ORK.Game.Language].Replace("%n", so.GetName()).Replace("%sn", so.GetShortName())
						.Replace("%d", so.GetDescription()).Replace("%i", so.GetIconTextCode())
						.Replace("%m", ORK.TextDisplaySettings.numberFormatting.FormatInt(task.Setting.finishRequirements.count[i].targetCount))
						.Replace("%", ORK.TextDisplaySettings.numberFormatting.FormatInt(task.finishRequirements.count[i]));
				}
			}

			// Returns an empty string when the task has no item, kill or counter entries.
			return tmp;
		}
		
		/// <summary>
		/// Creates the string of a list of reward names.
		/// </summary>
		/// <param name="reward">The quest reward instance.</param>
		/// <param name="addExp">Add experience values.</param>
		/// <param name="addItem">Add items values.</param>
		/// <returns>The created string.</returns>
		protected string GetRewardListText(Combatant combatant, QuestReward reward, bool addExp, bool addItem)
		{
			// The rewards passed in are the quest's own. Task rewards never appear here.
			string tmp = "";
			if(addExp)
			{
				// Experience rewards come before item rewards.
				for(int i = 0; i < reward.experience.Length; i++)
				{
					if(i > 0)
					{
						tmp += this.rewardSepLine ? "\n" : this.rewardSeparator;
					}
					StatusValueSetting status = ORK.StatusValues.Get(reward.experience[i].statusID);
					tmp += this.rewardText[ORK.Game.Language]
						.Replace("%n", status.GetName()).Replace("%sn", status.GetShortName())
						.Replace("%d", status.GetDescription()).Replace("%i", status.GetIconTextCode())
						.Replace("%", status.FormatValue((int)reward.experience[i].rewardValue.GetValue(combatant, combatant)));
				}
			}
			// The item loop separates from earlier experience entries via "tmp != \"\"", so exp
			// and item rewards form one list.
			if(addItem)
			{
				for(int i = 0; i < reward.item.Length; i++)
				{
					if(i > 0 || tmp != "")
					{
						tmp += this.rewardSepLine ? "\n" : this.rewardSeparator;
					}
                    IShortcut shortcut = reward.item[i].CreateShortcut(combatant, combatant);
					// itemRewardText replaces rewardText only for items. Experience always uses
					// rewardText.
					tmp += (this.useItemReward ? this.itemRewardText[ORK.Game.Language] : this.rewardText[ORK.Game.Language])
						.Replace("%n", shortcut.GetName()).Replace("%sn", shortcut.GetShortName())
                        .Replace("%d", shortcut.GetDescription()).Replace("%i", shortcut.GetIconTextCode())
                        .Replace("%", shortcut.QuantityFormatted);
				}
			}
			return tmp;
		}
	}
}
