/*
 * Shows a notification when progress on a quest task requirement changes. The configured text, and
 * the title if used, are filled with requirement, task, quest and quest type details plus the
 * current and maximum value. The result goes to ORK.GUI under the quest task key, and whether it
 * queues depends on the quest settings.
 */
using System;
using UnityEngine;

namespace MivoDor
{
	public class QuestTaskChangeNotification : BaseNotification
	{
		public QuestTaskChangeNotification () : base ()
		{
		}
		
		/// <summary>
		/// Writes the same given string into the text for every language.
		/// </summary>
		public QuestTaskChangeNotification (string name)
		{
			for (int i = 0; i < this.text.Length; i++)
			{
				this.text [i] = name;
			}
		}
		
		/// <summary>
		/// Does nothing when requirementContent or task is null. Audio plays whenever both are set,
		/// even when show is off.
		/// </summary>
		public void Show (IContentSimple requirementContent, int value, int maxValue, QuestTask task, Quest quest)
		{
			// check objects
			
			if (requirementContent != null && task != null)
			{
				// audio
				this.PlayAudio ();
				
				// show
				if (this.show)
				{
					if (quest == null)
					{
						// With no quest instance passed in, a local Quest is created from the task
						// setting's questID so that the quest and quest type codes can still be
						// filled.
						quest = new Quest (task.Setting.questID, false, true, false, false);
					}
					
					QuestType type = ORK.QuestTypes.Get (quest.TypeID);
					
					// If the requirement is a shortcut, its own quantity format is used for %m and
					// %; otherwise the general integer format is used.
					IShortcut shortcut = requirementContent as IShortcut;
					
					// The bare % is replaced last because it begins every other code, and
					// replacing it earlier would break them. For example, "%rn: %/%m" with
					// requirement name Pelt, value 3 and maximum 5 gives "Pelt: 3/5". The title
					// goes through the same replacements only when useTitle is on, and the
					// portrait comes from the quest setting only when showPortrait is on.
					ORK.GUI.AddNotification (NotificationKeys.QuestTask,
					                         this.CreateBox (
						this.text [ORK.Game.Language]
							.Replace ("%rn", requirementContent.GetName ())
							.Replace ("%rd", requirementContent.GetDescription ())
							.Replace ("%ri", requirementContent.GetIconTextCode ())
							.Replace ("%n", task.GetName ())
							.Replace ("%d", task.GetDescription ())
							.Replace ("%i", task.GetIconTextCode ())
							.Replace ("%qn", quest.GetName ())
							.Replace ("%qd", quest.GetDescription ())
							.Replace ("%qi", quest.GetIconTextCode ())
							.Replace ("%qt", quest.GetText ())
							.Replace ("%tn", type.GetName ())
							.Replace ("%td", type.GetDescription ())
							.Replace ("%ti", type.GetIconTextCode ())
							.Replace ("%m", shortcut != null ? shortcut.FormatQuantity (maxValue) : ORK.TextDisplaySettings.numberFormatting.FormatInt (maxValue))
							.Replace ("%", shortcut != null ? shortcut.FormatQuantity (value) : ORK.TextDisplaySettings.numberFormatting.FormatInt (value)),
						this.useTitle ? title [ORK.Game.Language]
							.Replace ("%rn", requirementContent.GetName ())
							.Replace ("%rd", requirementContent.GetDescription ())
							.Replace ("%ri", requirementContent.GetIconTextCode ())
							.Replace ("%n", task.GetName ())
							.Replace ("%d", task.GetDescription ())
							.Replace ("%i", task.GetIconTextCode ())
							.Replace ("%qn", quest.GetName ())
							.Replace ("%qd", quest.GetDescription ())
							.Replace ("%qi", quest.GetIconTextCode ())
							.Replace ("%qt", quest.GetText ())
							.Replace ("%tn", type.GetName ())
							.Replace ("%td", type.GetDescription ())
							.Replace ("%ti", type.GetIconTextCode ())
							.Replace ("%m", shortcut != null ? shortcut.FormatQuantity (maxValue) : ORK.TextDisplaySettings.numberFormatting.FormatInt (maxValue))
							.Replace ("%", shortcut != null ? shortcut.FormatQuantity (value) : ORK.TextDisplaySettings.numberFormatting.FormatInt (value)) : "",
						this.showPortrait ? quest.Setting.GetPortrait (this.portraitTypeID) : null, null, Vector2.zero), ORK.QuestSettings.queueTaskNotifications);
				}
			}
		}
	}
}
