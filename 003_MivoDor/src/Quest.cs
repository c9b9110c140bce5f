using UnityEngine;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// A Quest.
	/// </summary>
	public class Quest : ISaveData, IContent, IContentSimple, IMarkNewContent
	{
		/// <summary>
		/// The quest setting.
		/// </summary>
		private QuestSetting setting;

		/// <summary>
		/// The quest tasks.
		/// </summary>
		private Dictionary<int, QuestTask> tasks;

		/// <summary>
		/// The current quest status.
		/// </summary>
		private QuestStatusType status = QuestStatusType.Inactive;

		/// <summary>
		/// Shows if this quests content is new.
		/// </summary>
		private bool isNewContent = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Quest"/> class.
		/// </summary>
		/// <param name="questID">Quest identifier.</param>
		/// <param name="register">If set to <c>true</c> register.</param>
		/// <param name="initialChecks">If set to <c>true</c> initial checks.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public Quest(int questID, bool register, bool initialChecks, bool showNotification, bool showConsole)
		{
			// The setting must be looked up before InitTasks, which reads its RealID.
			this.setting = ORK.Quests.Get(questID);
			this.InitTasks(register);
			if(initialChecks)
			{
				this.InitialChecks(showNotification, showConsole);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Quest"/> class.
		/// </summary>
		/// <param name="questID">Quest identifier.</param>
		/// <param name="data">Data.</param>
		public Quest(int questID, DataObject data)
		{
			// LoadGame needs the setting for InitTasks, so it must be set first.
			this.setting = ORK.Quests.Get(questID);
			this.LoadGame(data);
		}

		/// <summary>
		/// Inits the tasks.
		/// </summary>
		/// <param name="register">If set to <c>true</c> register.</param>
		public void InitTasks(bool register)
		{
			this.tasks = new Dictionary<int, QuestTask>();
			List<int> tasksIDs = ORK.QuestTasks.GetQuestTasks(this.setting.RealID);
			for(int i = 0; i < tasksIDs.Count; i++)
			{
				// Task IDs come from the settings for this quest. Dictionary.Add throws if the
				// same ID is listed twice.
				this.tasks.Add(tasksIDs[i], new QuestTask(this, tasksIDs[i], register));
			}
		}

		/// <summary>
		/// Performs the initial checks of all tasks.
		/// </summary>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void InitialChecks(bool showNotification, bool showConsole)
		{
			foreach(var task in this.tasks)
			{
				// A task shows a notification only when both the caller and the quest settings
				// allow it. The same rule applies to console output, each checked on its own.
				task.Value.InitialChecks(
					showNotification && ORK.QuestSettings.displayInitialTasks,
					showConsole && ORK.ConsoleSettings.displayInitialTasks);
			}
		}

		/// <summary>
		/// Unmarks an id.
		/// </summary>
		/// <param name="id">The Identifier.</param>
		public void UnmarkID(int id)
		{
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="MivoDor.Quest"/> is new content.
		/// </summary>
		/// <value><c>true</c> if is new content; otherwise, <c>false</c>.</value>
		public bool IsNewContent
		{
			get
			{
				return this.isNewContent;
			}
			set
			{
				// Only a real change marks the quest data changed, so setting the same value again
				// triggers no update.
				if(this.isNewContent != value)
				{
					this.isNewContent = value;
					ORK.Game.Quests.MarkDataChanged(false);
				}
			}
		}

		/// <summary>
		/// Gets the setting of the quest.
		/// </summary>
		/// <value>The setting.</value>
		public QuestSetting Setting
		{
			get
			{
				return this.setting;
			}
		}

		/// <summary>
		/// Checks if the quest has the specified status.
		/// </summary>
		/// <returns><c>true</c>, if is the specified status, <c>false</c> otherwise.</returns>
		/// <param name="taskStatus">Task status.</param>
		public bool IsStatus(QuestStatusType taskStatus)
		{
			return this.status == taskStatus;
		}

		/// <summary>
		/// Returns <c>true</c> if the quest is set to inactive.
		/// </summary>
		/// <returns><c>true</c> if is inactive; otherwise, <c>false</c>.</returns>
		public bool IsInactive()
		{
			return this.status == QuestStatusType.Inactive;
		}

		/// <summary>
		/// Returns <c>true</c> if the quest is set to active.
		/// </summary>
		/// <returns><c>true</c>, if is active, <c>false</c> otherwise.</returns>
		public bool IsActive()
		{
			return QuestStatusType.Active == this.status;
		}

		/// <summary>
		/// Returns <c>true</c> if the quest is set to finished.
		/// </summary>
		/// <returns><c>true</c>, if is finished, <c>false</c> otherwise.</returns>
		public bool IsFinished()
		{
			return QuestStatusType.Finished == this.status;
		}

		/// <summary>
		/// Returns <c>true</c> if the quest is set to failed.
		/// </summary>
		/// <returns><c>true</c>, if is failed, <c>false</c> otherwise.</returns>
		public bool IsFailed()
		{
			return QuestStatusType.Failed == this.status;
		}

		/// <summary>
		/// Gets the notifications used for this quest.
		/// </summary>
		/// <value>The notifications.</value>
		public QuestNotificationSettings Notifications
		{
			get
			{
				// The quest's own notification settings are used only when ownNotifications is
				// set, otherwise the global quest notifications.
				if(this.setting.ownNotifications)
				{
					return this.setting.notifications;
				}
				return ORK.QuestSettings.questNotifications;
			}
		}

		/// <summary>
		/// Gets a quest task of the quest.
		/// </summary>
		/// <returns>The task.</returns>
		/// <param name="taskID">Task identifier.</param>
		public QuestTask GetTask(int taskID)
		{
			// Returns null for an unknown task ID instead of throwing.
			if(this.tasks.ContainsKey(taskID)) return this.tasks[taskID];
			return null;
		}

		/// <summary>
		/// Gets the navigation markers.
		/// </summary>
		/// <returns>The navigation markers.</returns>
		public List<NavigationMarker> GetNavigationMarkers()
		{
			List<NavigationMarker> markers = new List<NavigationMarker>();
			foreach(var task in this.tasks)
			{
				// Only active tasks with showMarker set and at least one marker add to the list.
				// The result can hold markers from several tasks, or be empty.
				if(task.Value.IsActive() && task.Value.showMarker && task.Value.Setting.navigationMarker.Length > 0)
				{
					markers.AddRange(task.Value.Setting.navigationMarker);
				}
			}
			return markers;
		}

		/// <summary>
		/// Sets the quest inactive.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void SetInactive(Combatant combatant, bool showNotification, bool showConsole)
		{
			// Only an active quest can go back to inactive; finished, failed or already inactive
			// quests are left unchanged and no notification is shown.
			if(this.IsActive())
			{
				this.status = QuestStatusType.Inactive;
				MarkNewContent.Quests.MarkEachChange(this);
				// Unregistering uses the same combatant that Register was given, so task tracking
				// stops for that combatant.
				this.Unregister(combatant);
				// Notification:
				if(showNotification)
				{
					this.Notifications.questInactive.Show(this);
				}
				// Console:
				if(showConsole && ORK.ConsoleSettings.displayQuests)
				{
					if(this.setting.ownConsoleInactivate)
					{
						setting.inactivateQuest.PrintNoRange(combatant, this);
					}
					else
					{
						ORK.ConsoleSettings.inactivateQuest.PrintNoRange(combatant, this);
					}
				}
				// quest change:
				ORK.Game.Quests.QuestInactivated(setting.RealID);
			}
		}

		/// <summary>
		/// Sets the quest active.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void SetActive(Combatant combatant, bool showNotification, bool showConsole)
		{
			// Only an inactive quest can be activated, so a finished or failed quest is never
			// reopened here.
			if(this.IsInactive())
			{
				this.status = QuestStatusType.Active;
				MarkNewContent.Quests.MarkEachChange(this);
				this.Register(combatant);
				// Notification:
				if(showNotification)
				{
					this.Notifications.questActive.Show(this);
				}
				// Console:
				if(showConsole && ORK.ConsoleSettings.displayQuests)
				{
					if(this.setting.ownConsoleActivate)
					{
						setting.activateQuest.PrintNoRange(combatant, this);
					}
					else
					{
						ORK.ConsoleSettings.activateQuest.PrintNoRange(combatant, this);
					}
				}
				// quest change:
				ORK.Game.Quests.QuestActivated(setting.RealID, showNotification, showConsole);
			}
		}

		/// <summary>
		/// Checks if all tasks are finished.
		/// </summary>
		/// <returns><c>true</c>, if all tasks are finished, <c>false</c> otherwise.</returns>
		public bool CheckAllTasksFinished()
		{
			// A quest with no tasks counts as having all tasks finished.
			foreach(var task in this.tasks)
			{
				if(!task.Value.IsFinished()) return false;
			}
			return true;
		}

		/// <summary>
		/// Sets the quest to finished.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		/// <param name="getRewards">If set to <c>true</c> get rewards.</param>
		/// <param name="finishAllTasks">If set to <c>true</c> finish all tasks.</param>
		/// <param name="getTaskRewards">If set to <c>true</c> get task rewards.</param>
		public void SetFinished(Combatant combatant, bool showNotification, bool showConsole, bool getRewards, bool finishAllTasks, bool getTaskRewards)
		{
			// Recorded before the status changes. Only a quest that was active is reported as
			// inactivated to the quest list; a quest going straight from inactive to finished only
			// marks the quest data changed.
			bool changed = this.IsActive();
			// Finished and failed quests are left as they are, so calling this twice grants no
			// rewards twice and repeats no notification or log text.
			if(this.IsActive() || this.IsInactive())
			{
				this.status = QuestStatusType.Finished;
				MarkNewContent.Quests.MarkEachChange(this);
				this.Unregister(combatant);
				// Notification:
				if(showNotification)
				{
					this.Notifications.questFinished.Show(this);
				}
				// Console:
				if(showConsole && ORK.ConsoleSettings.displayQuests)
				{
					if(this.setting.ownConsoleFinish)
					{
						setting.finishQuest.PrintNoRange(combatant, this);
					}
					else
					{
						ORK.ConsoleSettings.finishQuest.PrintNoRange(combatant, this);
					}
				}
				// complete tasks:
				if(finishAllTasks)
				{
					// Runs after the quest notification and console output, so the quest's own
					// message comes before the task messages.
					foreach(var task in this.tasks)
					{
						// The last argument is passed as false for each task. Task notifications
						// and console output follow this call's flags, but task rewards follow
						// getTaskRewards and not getRewards.
						task.Value.SetFinished(combatant, showNotification, showConsole, getTaskRewards, false);
					}
				}
				// rewards:
				if(getRewards)
				{
					this.setting.reward.GetRewards(combatant);
				}
				// quest change:
				if(changed)
				{
					ORK.Game.Quests.QuestInactivated(setting.RealID);
				}
				else
				{
					// No quest list status change took place, so only the saved quest data is
					// marked dirty.
					ORK.Game.Quests.MarkDataChanged(true);
				}
				// log:
				for(int i = 0; i < this.setting.finishLogText.Length; i++)
				{
					// The console flag is passed through, so log texts learned here show console
					// output only when the quest change does.
					ORK.Game.Logs.LearnText(this.setting.finishLogText[i], showConsole);
				}
			}
		}

		/// <summary>
		/// Sets the quest to failed.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void SetFailed(Combatant combatant, bool showNotification, bool showConsole)
		{
			// Recorded before the status changes, as in SetFinished: only a quest that was active
			// is reported as inactivated, otherwise only a data change is marked.
			bool changed = this.IsActive();
			// Finished or failed quests stay unchanged, so a finished quest can never be turned
			// into a failed one here.
			if(this.IsActive() || this.IsInactive())
			{
				this.status = QuestStatusType.Failed;
				MarkNewContent.Quests.MarkEachChange(this);
				this.Unregister(combatant);
				// Notification:
				if(showNotification)
				{
					this.Notifications.questFailed.Show(this);
				}
				// Console:
				if(showConsole && ORK.ConsoleSettings.displayQuests)
				{
					if(this.setting.ownConsoleFail)
					{
						this.setting.failQuest.PrintNoRange(combatant, this);
					}
					else
					{
						ORK.ConsoleSettings.failQuest.PrintNoRange(combatant, this);
					}
				}
				// quest change:
				if(changed)
				{
					ORK.Game.Quests.QuestInactivated(this.setting.RealID);
				}
				else
				{
					ORK.Game.Quests.MarkDataChanged(true);
				}
				// log:
				for(int i = 0; i < this.setting.failLogText.Length; i++)
				{
					ORK.Game.Logs.LearnText(this.setting.failLogText[i], showConsole);
				}
			}
		}

		/// <summary>
		/// Gets all tasks.
		/// </summary>
		/// <returns>The tasks.</returns>
		public List<QuestTask> GetTasks()
		{
			// Returns a copy, so adding or removing items in the list doesn't change the quest's
			// tasks.
			return new List<QuestTask>(this.tasks.Values);
		}

		/// <summary>
		/// Gets all tasks with the specified status.
		/// </summary>
		/// <returns>The tasks.</returns>
		/// <param name="taskStatus">Task status.</param>
		public List<QuestTask> GetTasks(QuestStatusType taskStatus)
		{
			List<QuestTask> t = new List<QuestTask>();
			foreach(var task in this.tasks)
			{
				if(task.Value.IsStatus(taskStatus)) t.Add(task.Value);
			}
			return t;
		}

		/// <summary>
		/// Gets all tasks with the specified status.
		/// </summary>
		/// <returns>The tasks.</returns>
		/// <param name="addInactive">If set to <c>true</c> add inactive.</param>
		/// <param name="addActive">If set to <c>true</c> add active.</param>
		/// <param name="addFinished">If set to <c>true</c> add finished.</param>
		/// <param name="addFailed">If set to <c>true</c> add failed.</param>
		public List<QuestTask> GetTasks(bool addInactive, bool addActive, bool addFinished, bool addFailed)
		{
			List<QuestTask> t = new List<QuestTask>();
			foreach(var task in this.tasks)
			{
				if((addInactive && task.Value.IsInactive()) ||
					(addActive && task.Value.IsActive()) ||
					(addFinished && task.Value.IsFinished()) ||
					(addFailed && task.Value.IsFailed())) t.Add(task.Value);
			}
			return t;
		}

		/// <summary>
		/// Registers the quest.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void Register(Combatant combatant)
		{
			foreach(var task in this.tasks)
			{
				task.Value.Register(combatant);
			}
		}

		/// <summary>
		/// Unregisters the quest.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void Unregister(Combatant combatant)
		{
			foreach(var task in this.tasks)
			{
				task.Value.Unregister(combatant);
			}
		}

		#region IContent

		/// <summary>
		/// Gets the name of the quest.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			return this.setting.GetName();
		}

		/// <summary>
		/// Gets the short name of the quest.
		/// </summary>
		/// <returns>The short name.</returns>
		public string GetShortName()
		{
			return this.setting.GetShortName();
		}

		/// <summary>
		/// Gets the description of the quest.
		/// </summary>
		/// <returns>The description.</returns>
		public string GetDescription()
		{
			return this.setting.GetDescription();
		}

		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		/// <returns>The icon text code.</returns>
		public string GetIconTextCode()
		{
			return this.setting.GetIconTextCode();
		}

		/// <summary>
		/// Gets the icon.
		/// </summary>
		/// <returns>The icon.</returns>
		public Texture GetIcon()
		{
			// The status icons are used only while the game's quest list holds this quest.
			// Otherwise, and when the current status has no own icon, the setting's default icon
			// is returned.
			if(ORK.Game.Quests.HasQuest(this.ID))
			{
				if(this.IsInactive() && this.setting.useInactiveIcon)
				{
					return this.setting.inactiveIcon[ORK.Game.Language].icon;
				}
				else if(this.IsActive() && this.setting.useActiveIcon)
				{
					return this.setting.activeIcon[ORK.Game.Language].icon;
				}
				else if(this.IsFinished() && this.setting.useFinishedIcon)
				{
					return this.setting.finishedIcon[ORK.Game.Language].icon;
				}
				else if(this.IsFailed() && this.setting.useFailedIcon)
				{
					return this.setting.failedIcon[ORK.Game.Language].icon;
				}
			}
			return this.setting.GetIcon();
		}

		/// <summary>
		/// Gets the quest content.
		/// </summary>
		/// <returns>The content.</returns>
		public GUIContent GetContent()
		{
			return new GUIContent(this.GetName(), this.GetIcon());
		}

		/// <summary>
		/// Gets the unique content identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public int ID
		{
			get
			{
				return this.setting.ID;
			}
		}

		/// <summary>
		/// Gets the type identifier.
		/// </summary>
		/// <value>The type identifier.</value>
		public int TypeID
		{
			get
			{
				return this.setting.TypeID;
			}
		}
		/// <summary>
		/// Gets the type content.
		/// </summary>
		/// <returns>The type content.</returns>
		public IContentSimple GetTypeContent()
		{
			return this.setting.GetTypeContent();
		}
		#endregion

		/// <summary>
		/// Gets the information text.
		/// </summary>
		/// <returns>The information.</returns>
		/// <param name="c">The Combatant this might be called on.</param>
		public string GetInfo(Combatant c)
		{
			return this.setting.GetInfo(c);
		}

		/// <summary>
		/// Gets the quest text.
		/// </summary>
		/// <returns>The text.</returns>
		public string GetText()
		{
			// Starts with the quest text in the current language. Each task that is not inactive
			// and has updateText set then replaces or extends it, in dictionary order. With tasks
			// A (append "x") and B (replace "y"), the result is "y" when B comes after A.
			string t = this.setting.text[ORK.Game.Language];
			foreach(var task in this.tasks)
			{
				if(!task.Value.IsInactive() && task.Value.Setting.updateText)
				{
					if(task.Value.Setting.replaceTexts)
					{
						t = task.Value.Setting.text[ORK.Game.Language];
					}
					else
					{
						t += task.Value.Setting.text[ORK.Game.Language];
					}
				}
			}
			return t;
		}

		//! \cond
		#region save/load
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.SetEnum<QuestStatusType>("status", this.status);
			data.Set("isNewContent", this.isNewContent);
			Dictionary<string, DataObject> tasksData = new Dictionary<string, DataObject>();
			foreach(var task in this.tasks)
			{
				tasksData.Add(task.Key.ToString(), task.Value.SaveGame());
			}
			// The task data is stored without its own key, so LoadGame reads it back with the same
			// type-based GetData call.
			data.SetData<DataObject>(tasksData, typeof(DataObject));
			return data;
		}
		
		public void LoadGame(DataObject data)
		{
			// Tasks are always rebuilt from the current quest settings first and registered. Saved
			// task data is then applied only to task IDs that still exist, and a task added after
			// the save keeps its fresh state.
			this.InitTasks(true);
			// With null data the quest keeps the inactive status and the fresh tasks.
			if(data != null)
			{
				// status:
				data.Get<QuestStatusType>("status", ref this.status);
				// is new content:
				data.Get("isNewContent", ref this.isNewContent);
				// tasks:
				Dictionary<string, DataObject> tasksData = data.GetData<DataObject>(typeof(DataObject));
				// With no saved task data, every task keeps the state it got from InitTasks.
				if(tasksData != null && tasksData.Count > 0)
				{
					foreach(var task in tasksData)
					{
						int taskID = -1;
						// Task keys are saved as strings by SaveGame. A key that doesn't parse as
						// an int, or names a task no longer in the quest, is skipped.
						if(System.Int32.TryParse(task.Key, out taskID))
						{
							if(this.tasks.ContainsKey(taskID))
							{
								this.tasks[taskID].LoadGame(task.Value);
							}
						}
					}
				}
			}
		}
		#endregion
		//! \endcond
	}
}
