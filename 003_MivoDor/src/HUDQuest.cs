using System.Collections.Generic;
using UnityEngine;
using MivoDor.Behaviours;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// An element of a quest HUD: lists the active quests and their tasks.
	/// </summary>
	public class HUDQuest : HUDElement
	{
		[ORKEditorHelp("Quest Text", "The text of a quest.\n%n = name, %d = description", "")]
		[ORKEditorInfo(separator = true, isTextArea = true)]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] questText = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%n");

		[ORKEditorHelp("Task Text", "The text of a task.\n%n = name, %d = description", "")]
		[ORKEditorInfo(isTextArea = true)]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] taskText = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "- %n");

		[ORKEditorHelp("Quest Type", "Select the quest type that is listed, -1 lists all types.", "")]
		public int questTypeID = -1;

		[ORKEditorHelp("Quest Filling", "Select the direction quests are listed in.", "")]
		public HUDBarFilling questFilling = HUDBarFilling.TopToBottom;

		[ORKEditorHelp("Quest Spacing", "The space between quests.", "")]
		public float questSpacing = 5;

		[ORKEditorHelp("Task Filling", "Select the direction tasks are listed in.", "")]
		public HUDBarFilling taskFilling = HUDBarFilling.TopToBottom;

		[ORKEditorHelp("Task Spacing", "The space between tasks.", "")]
		public float taskSpacing = 0;

		[ORKEditorHelp("Quest Click", "Select what clicking a quest does.", "")]
		public HUDQuestClickType questClickType = HUDQuestClickType.ToggleTasks;

		[ORKEditorHelp("Task Click", "Select what clicking a task does.", "")]
		public HUDQuestTaskClickType taskClickType = HUDQuestTaskClickType.None;

		[ORKEditorHelp("Line Spacing", "The space between text lines.", "")]
		[ORKEditorInfo("Text Formatting", "The appearance of the text.", "")]
		public float lineSpacing = 0;

		[ORKEditorHelp("Text Alignment", "Select how the text is aligned horizontally.", "")]
		public TextAlignment alignment = TextAlignment.Left;

		[ORKEditorHelp("Line Alignment", "Select how text lines are aligned vertically.", "")]
		public VerticalTextAlignment vAlignment = VerticalTextAlignment.Top;

		[ORKEditorInfo(separator = true, endFoldout = true)]
		public TextFormatSetting textFormat = TextFormatSetting.Default;

		[ORKEditorInfo("Requirement Settings", "The display of a task's finish requirements (items, enemy kills and counters), " +
			"added below the task's text.", "", endFoldout = true)]
		public QuestTaskRequirementHUD requirement = new QuestTaskRequirementHUD();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.HUDQuest"/> class.
		/// </summary>
		public HUDQuest()
		{
		}

		/// <summary>
		/// Creates the labels of a text.
		/// </summary>
		/// <returns>The labels.</returns>
		/// <param name="box">The GUI box.</param>
		/// <param name="text">The text.</param>
		/// <param name="bounds">The bounds.</param>
		private List<BaseLabel> CreateText(GUIBox box, string text, Rect bounds)
		{
			return new MultiContent(TextHelper.ReplaceSpecials(text), null, null, bounds, this.lineSpacing,
				this.alignment, this.vAlignment, BoxHeightAdjustment.Auto, false, this.textFormat, box.IconSize).label;
		}

		/// <summary>
		/// Creates a quest label for each active quest with its active tasks.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		/// <param name="combatant">The combatant.</param>
		public override void CreateLabels(GUIBox box, out List<BaseLabel> label, Rect bounds, Combatant combatant)
		{
			label = new List<BaseLabel>();
			List<Quest> quests = ORK.Game.Quests.GetQuestsByType(true, this.questTypeID, false, true, false, false);
			for(int i = 0; i < quests.Count; i++)
			{
				QuestHeaderLabel header = new QuestHeaderLabel(quests[i], this.CreateText(box,
					this.questText[ORK.Game.Language].Replace("%n", quests[i].GetName())
						.Replace("%d", quests[i].GetDescription()), bounds));
				List<QuestTaskLabel> tasks = new List<QuestTaskLabel>();
				List<QuestTask> active = quests[i].GetTasks(QuestStatusType.Active);
				for(int j = 0; j < active.Count; j++)
				{
					List<BaseLabel> taskLabel = this.CreateText(box,
						this.taskText[ORK.Game.Language].Replace("%n", active[j].GetName())
							.Replace("%d", active[j].GetDescription()), bounds);
					this.AddRequirements(box, taskLabel, active[j], bounds);
					tasks.Add(new QuestTaskLabel(active[j], taskLabel));
				}
				label.Add(new QuestLabel(this, header, tasks));
			}
		}

		/// <summary>
		/// Adds the labels of each finish requirement of a task below the task's labels.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The task's labels.</param>
		/// <param name="task">The task.</param>
		/// <param name="bounds">The bounds.</param>
		private void AddRequirements(GUIBox box, List<BaseLabel> label, QuestTask task, Rect bounds)
		{
			QuestTaskRequirements setting = task.Setting.finishRequirements;
			for(int i = 0; i < setting.item.Length; i++)
			{
				this.AddRequirement(box, label, setting.item[i].CreateShortcut(),
					task.finishRequirements.item[i], setting.item[i].quantity, bounds);
			}
			for(int i = 0; i < setting.enemyKill.Length; i++)
			{
				this.AddRequirement(box, label, setting.enemyKill[i].useCombatantType ?
						(IContentSimple)ORK.CombatantTypes.Get(setting.enemyKill[i].combatantTypeID) :
						ORK.Combatants.Get(setting.enemyKill[i].combatantID),
					task.finishRequirements.enemyKill[i], setting.enemyKill[i].quantity, bounds);
			}
			for(int i = 0; i < setting.count.Length; i++)
			{
				this.AddRequirement(box, label, ORK.SceneObjects.Get(setting.count[i].sceneObjectID),
					task.finishRequirements.count[i], setting.count[i].targetCount, bounds);
			}
		}

		/// <summary>
		/// Adds the labels of a finish requirement as one label below the labels.
		/// </summary>
		private void AddRequirement(GUIBox box, List<BaseLabel> label, IContentSimple content,
			int count, int maxCount, Rect bounds)
		{
			if(content != null)
			{
				if(label.Count > 0)
				{
					bounds.y = label[label.Count - 1].bounds.yMax;
				}
				List<BaseLabel> requirement = new List<BaseLabel>();
				this.requirement.CreateLabels(ref requirement, box, content, count, maxCount, bounds);
				if(requirement.Count > 0)
				{
					label.Add(new QuestTaskRequirementLabel(requirement));
				}
			}
		}

		/// <summary>
		/// Creates the labels of the element in the editor.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		/// <param name="combatant">The combatant.</param>
		public override void CreateLabelsEditor(GUIBox box, out List<BaseLabel> label, Rect bounds, Combatant combatant)
		{
			label = this.CreateText(box, this.questText[ORK.Game.Language], bounds);
		}
	}
}
