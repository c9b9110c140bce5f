using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A notification of a quest's status change.
	/// </summary>
	public class QuestNotification : BaseNotification
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="QuestNotification"/> class.
		/// </summary>
		public QuestNotification()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QuestNotification"/> class.
		/// </summary>
		/// <param name="text">The text of all languages.</param>
		public QuestNotification(string text)
		{
			for(int i = 0; i < this.text.Length; i++)
			{
				this.text[i] = text;
			}
		}

		/// <summary>
		/// Shows the notification of a quest.
		/// </summary>
		/// <param name="quest">The quest.</param>
		public void Show(Quest quest)
		{
			if(quest != null)
			{
				this.PlayAudio();
				if(this.show)
				{
					QuestType type = ORK.QuestTypes.Get(quest.TypeID);
					ORK.GUI.AddNotification(NotificationKeys.Quest,
						this.CreateBox(this.GetText(this.text[ORK.Game.Language], quest, type),
							this.useTitle ? this.GetText(this.title[ORK.Game.Language], quest, type) : "",
							this.showPortrait ? quest.Setting.GetPortrait(this.portraitTypeID) : null),
						ORK.QuestSettings.queueTaskNotifications);
				}
			}
		}

		private string GetText(string text, Quest quest, QuestType type)
		{
			// the type codes are replaced before the quest text code '%t'
			return text.Replace("%n", quest.GetName())
				.Replace("%d", quest.GetDescription())
				.Replace("%i", quest.GetIconTextCode())
				.Replace("%tn", type.GetName())
				.Replace("%td", type.GetDescription())
				.Replace("%ti", type.GetIconTextCode())
				.Replace("%t", quest.GetText());
		}
	}
}
