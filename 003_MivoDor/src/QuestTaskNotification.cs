using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A notification of a quest task's status change.
	/// </summary>
	public class QuestTaskNotification : BaseNotification
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="QuestTaskNotification"/> class.
		/// </summary>
		public QuestTaskNotification()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QuestTaskNotification"/> class.
		/// </summary>
		/// <param name="text">The text of all languages.</param>
		public QuestTaskNotification(string text)
		{
			for(int i = 0; i < this.text.Length; i++)
			{
				this.text[i] = text;
			}
		}

		/// <summary>
		/// Shows the notification of a quest task.
		/// </summary>
		/// <param name="task">The task.</param>
		/// <param name="quest">The quest of the task.</param>
		public void Show(QuestTask task, Quest quest)
		{
			if(task != null && quest != null)
			{
				this.PlayAudio();
				if(this.show)
				{
					QuestType type = ORK.QuestTypes.Get(quest.TypeID);
					ORK.GUI.AddNotification(NotificationKeys.QuestTask,
						this.CreateBox(this.GetText(this.text[ORK.Game.Language], task, quest, type),
							this.useTitle ? this.GetText(this.title[ORK.Game.Language], task, quest, type) : "",
							this.showPortrait ? quest.Setting.GetPortrait(this.portraitTypeID) : null),
						ORK.QuestSettings.queueTaskNotifications);
				}
			}
		}

		private string GetText(string text, QuestTask task, Quest quest, QuestType type)
		{
			return text.Replace("%n", task.GetName())
				.Replace("%d", task.GetDescription())
				.Replace("%i", task.GetIconTextCode())
				.Replace("%qn", quest.GetName())
				.Replace("%qd", quest.GetDescription())
				.Replace("%qi", quest.GetIconTextCode())
				.Replace("%qt", quest.GetText())
				.Replace("%tn", type.GetName())
				.Replace("%td", type.GetDescription())
				.Replace("%ti", type.GetIconTextCode());
		}
	}
}
