/*
 * Holds the editable notification texts shown when a quest's status, a task's status or a task's
 * finish requirement count changes. Each field is created with a default text that uses the
 * placeholders listed in its attribute labels. The fields fall into three editor groups: quests,
 * tasks and requirement counts. The first field of each group opens the group with a six-string
 * array, and the last field closes it with endFolds=2.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The fields are initialized inline, so every instance starts with the default texts and no
	/// constructor is needed.
	/// </summary>
	public class QuestNotificationSettings : BaseData
	{
		#region Persistent Variables

		/// <summary>
		/// The first three strings title and describe the whole quest group, and the last three
		/// describe this field. In quest notifications %n, %d, %i and %t refer to the quest itself.
		/// </summary>
		[
		ORKEditorInfo(
			new string[]{
				"Quest Notifications",
				"Quest notifications can be displayed when the status of a quest changes.",
				"%n added",
				"Quest Added",
				"This notification will be displayed when a new quest is added to the player's quest list.",
				"%n added"},
			endFoldout=true,
			label=new string[]{
				"%n = quest name, %d = quest description, %i = quest icon, %t = quest text",
				"%tn = type name, %td = type description, %ti = type icon"})
		]
		public QuestNotification questAdded = new QuestNotification("%n added");

		/// <summary>
		/// Same placeholder set as questAdded; only the title, help text and default text differ.
		/// </summary>
		[
		ORKEditorInfo(
			new string[]{
				"Quest Inactivated",
				"This notification will be displayed when a quest is inactivated.",
				"%n inactivated"},
			endFoldout=true,
			label=new string[]{
				"%n = quest name, %d = quest description, %i = quest icon, %t = quest text",
				"%tn = type name, %td = type description, %ti = type icon"})
		]
		public QuestNotification questInactive = new QuestNotification("%n inactivated");

		/// <summary>
		/// Default text "%n activated" shows the quest name followed by "activated".
		/// </summary>
		[
		ORKEditorInfo(
			new string[]{
				"Quest Activated",
				"This notification will be displayed when a quest is activated.",
				"%n activated"},
			endFoldout=true,
			label=new string[]{
				"%n = quest name, %d = quest description, %i = quest icon, %t = quest text",
				"%tn = type name, %td = type description, %ti = type icon"})
		]
		public QuestNotification questActive = new QuestNotification("%n activated");

		/// <summary>
		/// Uses the same quest and quest type placeholders as the other quest fields.
		/// </summary>
		[
		ORKEditorInfo(
			new string[]{
				"Quest Finished",
				"This notification will be displayed when a quest is finished.",
				"%n finished"},
			endFoldout=true,
			label=new string[]{
				"%n = quest name, %d = quest description, %i = quest icon, %t = quest text",
				"%tn = type name, %td = type description, %ti = type icon"})
		]
		public QuestNotification questFinished = new QuestNotification("%n finished");

		/// <summary>
		/// endFolds=2 marks this as the last field of the quest group.
		/// </summary>
		[
		ORKEditorInfo(
			new string[]{
				"Quest Failed",
				"This notification will be displayed when a quest failed.",
				"%n failed"},
			endFoldout=true,
			endFolds=2,
			label=new string[]{
				"%n = quest name, %d = quest description, %i = quest icon, %t = quest text",
				"%tn = type name, %td = type description, %ti = type icon"})
		]
		public QuestNotification questFailed = new QuestNotification("%n failed");

		/// <summary>
		/// Opens the task group. In task notifications %n, %d and %i refer to the task, while the
		/// owning quest moves to the %q prefix (%qn, %qd, %qi, %qt).
		/// </summary>
		[
		ORKEditorInfo(
			new string[]{
				"Task Notifications",
				"Task notifications can be displayed when the status of a task changes.",
				"%n added",
				"Task Inactivated",
				"This notification will be displayed when a task is inactivated.",
				"%n inactivated"},
			endFoldout=true,
			label=new string[]{
				"%n = task name, %d = task description, %i = task icon",
				"%qn = quest name, %qd = quest description, %qi = quest icon, %qt = quest text",
				"%tn = type name, %td = type description, %ti = type icon"})
		]
		public QuestTaskNotification taskInactive = new QuestTaskNotification("%n inactivated");

		/// <summary>
		/// Same task, quest and type placeholders as taskInactive.
		/// </summary>
		[
		ORKEditorInfo(
			new string[]{
				"Task Activated",
				"This notification will be displayed when a task is activated.",
				"%n activated"},
			endFoldout=true,
			label=new string[]{
				"%n = task name, %d = task description, %i = task icon",
				"%qn = quest name, %qd = quest description, %qi = quest icon, %qt = quest text",
				"%tn = type name, %td = type description, %ti = type icon"})
		]
		public QuestTaskNotification taskActive = new QuestTaskNotification("%n activated");

		/// <summary>
		/// Default text "%n finished" shows the task name followed by "finished".
		/// </summary>
		[
		ORKEditorInfo(
			new string[]{
				"Task Finished",
				"This notification will be displayed when a task is finished.",
				"%n finished"},
			endFoldout=true,
			label=new string[]{
				"%n = task name, %d = task description, %i = task icon",
				"%qn = quest name, %qd = quest description, %qi = quest icon, %qt = quest text",
				"%tn = type name, %td = type description, %ti = type icon"})
		]
		public QuestTaskNotification taskFinished = new QuestTaskNotification("%n finished");

		/// <summary>
		/// endFolds=2 marks this as the last field of the task group.
		/// </summary>
		[
		ORKEditorInfo(
			new string[]{
				"Task Failed",
				"This notification will be displayed when a task failed.",
				"%n failed"},
			endFoldout=true,
			endFolds=2,
			label=new string[]{
				"%n = task name, %d = task description, %i = task icon",
				"%qn = quest name, %qd = quest description, %qi = quest icon, %qt = quest text",
				"%tn = type name, %td = type description, %ti = type icon"})
		]
		public QuestTaskNotification taskFailed = new QuestTaskNotification("%n failed");

		/// <summary>
		/// Opens the requirement group for count changes on a task. By the label legend, the
		/// default "%rn %/%m" reads as requirement name, current quantity, a slash and the needed
		/// quantity. For example, 2 of 5 herbs gives "Herb 2/5".
		/// </summary>
		[
		ORKEditorInfo(
			new string[]{
				"Finish Requirement Notifications",
				"Finish requirement notifications can be displayed when task's finish requirement count is changed.\nE.g. when a required item is collected or a required enemy is killed.",
				"%rn %/%m",
				"Item Requirement",
				"This notification will be displayed when a task's item requirement count changed.",
				"%rn %/%m"},
			endFoldout=true,
			label=new string[]{
				"%rn = requirement name, %rd = requirement description, %ri = requirement icon",
				"% = requirement quantity, %m = needed requirement quantity",
				"%n = task name, %d = task description, %i = task icon",
				"%qn = quest name, %qd = quest description, %qi = quest icon, %qt = quest text",
				"%tn = type name, %td = type description, %ti = type icon"})
		]
		public QuestTaskChangeNotification itemRequirement = new QuestTaskChangeNotification("%rn %/%m");

		/// <summary>
		/// Shares the item requirement's placeholders, but fires when the enemy-killed count
		/// changes.
		/// </summary>
		[
		ORKEditorInfo(
			new string[]{
				"Enemy Requirement",
				"This notification will be displayed when a task's enemy killed requirement count changed.",
				"%rn %/%m"},
			endFoldout=true,
			label=new string[]{
				"%rn = requirement name, %rd = requirement description, %ri = requirement icon",
				"% = requirement quantity, %m = needed requirement quantity",
				"%n = task name, %d = task description, %i = task icon",
				"%qn = quest name, %qd = quest description, %qi = quest icon, %qt = quest text",
				"%tn = type name, %td = type description, %ti = type icon"})
		]
		public QuestTaskChangeNotification enemyRequirement = new QuestTaskChangeNotification("%rn %/%m");

		/// <summary>
		/// Covers the remaining count-type requirement. endFolds=2 marks it as the last field of
		/// the requirement group.
		/// </summary>
		[
		ORKEditorInfo(
			new string[]{
				"Count Requirement",
				"This notification will be displayed when a task's count requirement count changed.",
				"%rn %/%m"},
			endFoldout=true,
			endFolds=2,
			label=new string[]{
				"%rn = requirement name, %rd = requirement description, %ri = requirement icon",
				"% = requirement quantity, %m = needed requirement quantity",
				"%n = task name, %d = task description, %i = task icon",
				"%qn = quest name, %qd = quest description, %qi = quest icon, %qt = quest text",
				"%tn = type name, %td = type description, %ti = type icon"})
		]
		public QuestTaskChangeNotification countRequirement = new QuestTaskChangeNotification("%rn %/%m");

		#endregion
	}
}
