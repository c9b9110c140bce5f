using System;
using UnityEngine;
using MivoDor;

namespace MivoDor
{
	/// <summary>
	/// Quest instance.
	/// </summary>
	public class QuestTask : ISaveData, IContent, IContentSimple
	{
		// quest reference
		private Quest quest;
		
		// quest setting reference
		/// <summary>
		/// Gets the setting.
		/// </summary>
		/// <value>The setting.</value>
		public QuestTaskSetting	Setting
		{
			get
			{
				return this.setting;
			}
		}
		private QuestTaskSetting setting;
		
		/// <summary>
		/// The requirements to check <see cref="QuestStatusType.Active"/>.
		/// </summary>
		public TaskReq activateRequirements;
		/// <summary>
		/// The requirements to check if <see cref="QuestStatusType.Active"/> and if <see cref="QuestStatusType.Finished"/>.
		/// </summary>
		public TaskReq finishRequirements;
		/// <summary>
		/// The requirements to check if <see cref="QuestStatusType.Active"/> and if <see cref="QuestStatusType.Failed"/>.
		/// </summary>
		public TaskReq failRequirements;
		
		/// <summary>
		/// The quest status.
		/// </summary>
		private QuestStatusType status = QuestStatusType.Inactive;
		
		/// <summary>
		/// Show map markers for this task.
		/// </summary>
		public bool showMarker = true;
		
		
		/// <summary>
		/// Flag to know, if it should register at the core events.
		/// </summary>
		private bool register = false;
		/// <summary>
		/// Flag to know, if its registered at the core events.
		/// </summary>
		private bool isRegistered = false;
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.QuestTask"/> class.
		/// </summary>
		public QuestTask(Quest quest, int taskID, bool register)
		{
			this.quest = quest;
			// The setting is looked up once by ID; all names, icons, requirements and rewards come
			// from it.
			this.setting = ORK.QuestTasks.Get(taskID);
			this.register = register;
			
			// Requirements are built here, but events are hooked only when Register is called.
			this.InitRequirements();
		}
		
		
		/// <summary>
		/// Inits the quest task requirements.
		/// </summary>
		public void	InitRequirements()
		{
			// Only the finish requirements get true, which enables the progress notices.
			this.activateRequirements = new TaskReq(this, setting.activateRequirements, this.AutoActivate, false);
			this.finishRequirements = new TaskReq(this, setting.finishRequirements, this.AutoFinish, true);
			this.failRequirements = new TaskReq(this, setting.failRequirements, this.AutoFail, false);
		}
		/// <summary>
		/// Checks the quest task states.
		/// </summary>
		/// <param name="showNotification">If set to <c>true</c> show notifications.</param>
		/// <param name="showConsole">If set to <c>true</c> show console messages.</param>
		public void InitialChecks(bool showNotification, bool showConsole)
		{
			// These are separate ifs, not else-ifs, so one call can activate a task and then
			// finish or fail it at once. Finish is tried before fail, so when both requirement
			// sets are met the task finishes.
			if(this.status == QuestStatusType.Inactive)
			{
				this.AutoActivate(showNotification, showConsole);
			}
			if(QuestStatusType.Active == this.status)
			{
				this.AutoFinish(showNotification, showConsole);
			}
			if(QuestStatusType.Active == this.status)
			{
				this.AutoFail(showNotification, showConsole);
			}
		}
		
		/// <summary>
		/// Start a game event.
		/// </summary>
		/// <param name="eventAsset">Game event.</param>
		private void StartGameEvent(ORKGameEvent eventAsset)
		{
			// A null event is skipped. Events start with the active group leader.
			if(eventAsset != null)
			{
				ORK.GameEventTicker.StartEvent(
					eventAsset,
					null,
					ORK.Game.ActiveGroup.Leader,
					null,
					false
				);
			}
		}
		
		
		#region Status
		/// <summary>
		/// Check if the Quest is of status.
		/// </summary>
		/// <returns><c>true</c> if the Quest is of status <see cref="QuestStatusType"/>; otherwise, <c>false</c>.</returns>
		/// <param name="taskStatus">Check if the Task is of status <see cref="QuestStatusType"/>.</param>
		public bool IsStatus(QuestStatusType taskStatus)
		{
			return status == taskStatus;
		}
		/// <summary>
		/// Check if the Quest is <see cref="QuestStatusType.Inactive"/>.
		/// </summary>
		/// <returns><c>true</c> if the Quest is of status <see cref="QuestStatusType.Inactive"/>; otherwise, <c>false</c>.</returns>
		public bool IsInactive()
		{
			return this.status == QuestStatusType.Inactive;
		}
		/// <summary>
		/// Check if the Quest is <see cref="QuestStatusType.Active"/>.
		/// </summary>
		/// <returns><c>true</c> if the Quest is of status <see cref="QuestStatusType.Active"/>; otherwise, <c>false</c>.</returns>
		public bool IsActive()
		{
			return QuestStatusType.Active == this.status;
		}
		/// <summary>
		/// Check if the Quest is <see cref="QuestStatusType.Finished"/>.
		/// </summary>
		/// <returns><c>true</c> if the Quest is of status <see cref="QuestStatusType.Finished"/>; otherwise, <c>false</c>.</returns>
		public bool IsFinished()
		{
			return QuestStatusType.Finished == this.status;
		}
		/// <summary>
		/// Check if the Quest is <see cref="QuestStatusType.Failed"/>.
		/// </summary>
		/// <returns><c>true</c> if the Quest is of status <see cref="QuestStatusType.Failed"/>; otherwise, <c>false</c>.</returns>
		public bool IsFailed()
		{
			return QuestStatusType.Failed == this.status;
		}
		#endregion Status
		
		#region Checks
		/// <summary>
		/// Checks if the Quest is ready to be activated.
		/// </summary>
		/// <returns><c>true</c> if the Quest can be set active; otherwise, <c>false</c>.</returns>
		public bool CheckActivate()
		{
			return this.activateRequirements.Check();
		}
		/// <summary>
		/// Auto Activation check, if enabled the Quest starts.
		/// </summary>
		/// <param name="showNotification">If set to <c>true</c> show notifications.</param>
		/// <param name="showConsole">If set to <c>true</c> show messages in the debug console (reference in QuestTaskSetting or ORK->Quests).</param>
		public void	AutoActivate(bool showNotification, bool showConsole)
		{
			// Auto activation needs both the setting flag and met requirements. With autoActivate
			// off, the requirements are only tracked, and activation must come from SetActive.
			if(setting.autoActivate && this.activateRequirements.Check())
			{
				// The active group leader is used as the acting combatant for console text and for
				// item requirements.
				this.SetActive(ORK.Game.ActiveGroup.Leader, showNotification, showConsole);
			}
		}
		
		/// <summary>
		/// Set quest state to active.
		/// </summary>
		/// <param name="combatant">Player combatant instance.</param>
		/// <param name="showNotification">If set to <c>true</c> show notifications.</param>
		/// <param name="showConsole">If set to <c>true</c> show messages in the debug console (reference in QuestTaskSetting or ORK->Quests).</param>
		public void	SetActive(Combatant combatant, bool showNotification, bool showConsole)
		{
			if(status == QuestStatusType.Inactive)
			{
				// The order Unregister, change status, Register matters. Register and Unregister
				// pick which requirements to hook by the current status, so unregistering under
				// the old status removes the activate handlers, and registering under the new one
				// adds the finish and fail handlers. If the status changed first, the activate
				// handlers would stay subscribed.
				this.Unregister(combatant);
				
				status = QuestStatusType.Active;
				
				this.Register(combatant);
				
				if(quest != null)
				{
					// Each status change is marked on the quest when the task belongs to one.
					// Tasks without a quest skip the marks and notices.
					MarkNewContent.Quests.MarkEachChange(this.quest);
					
					if(showNotification)
					{
						this.quest.Notifications.taskActive.Show(
							this,
							this.quest
						);
					}
				}
				// The task's own console text is used when set, otherwise the global quest text.
				// Both also need displayQuests on.
				if(showConsole && ORK.ConsoleSettings.displayQuests)
				{
					if(setting.ownConsoleActivate)
					{
						setting.activateTask.PrintNoRange(
							combatant,
							this
						);
					}
					else
					{
						ORK.ConsoleSettings.activateTask.PrintNoRange(
							combatant,
							this
						);
					}
				}
				ORK.Game.Quests.MarkDataChanged(true);
				// Log texts are learned in setting order. An empty list learns none.
				for(int i = 0; i < setting.activateLogText.Length; i++)
				{
					ORK.Game.Logs.LearnText(
						setting.activateLogText[i],
						showConsole
					);
				}
				this.StartGameEvent(this.setting.activateGameEvent);
			}
		}
		/// <summary>
		/// Reset the quest state to inactive.
		/// </summary>
		/// <param name="combatant">Player combatant instance.</param>
		/// <param name="showNotification">If set to <c>true</c> show notifications.</param>
		/// <param name="showConsole">If set to <c>true</c> show messages in the debug console (reference in QuestTaskSetting or ORK->Quests).</param>
		public void	SetInactive(Combatant combatant, bool showNotification, bool showConsole)
		{
			if(QuestStatusType.Active == status)
			{
				this.Unregister(combatant);
				
				status = QuestStatusType.Inactive;
				
				// Going back to inactive hooks the activate requirements again, so the task can
				// reactivate automatically.
				this.Register(combatant);
				
				if(quest != null)
				{
					MarkNewContent.Quests.MarkEachChange(this.quest);
					
					if(showNotification)
					{
						this.quest.Notifications.taskInactive.Show(
							this,
							this.quest
						);
					}
				}
				if(showConsole && ORK.ConsoleSettings.displayQuests)
				{
					if(setting.ownConsoleInactivate)
					{
						setting.inactivateTask.PrintNoRange(
							combatant,
							this
						);
					}
					else
					{
						ORK.ConsoleSettings.inactivateTask.PrintNoRange(
							combatant,
							this
						);
					}
				}
				ORK.Game.Quests.MarkDataChanged(true);
				this.StartGameEvent(this.setting.inactivateGameEvent);
			}
		}
		
		
		/// <summary>
		/// Checks if the Quest is ready to be finished.
		/// </summary>
		/// <returns><c>true</c> if the Quest can be set finished; otherwise, <c>false</c>.</returns>
		public bool CheckFinish()
		{
			return this.finishRequirements.Check();
		}
		/// <summary>
		/// Auto Finish check, if enabled the Quest is finished and all rewards are given.
		/// </summary>
		/// <param name="showNotification">If set to <c>true</c> show notifications.</param>
		/// <param name="showConsole">If set to <c>true</c> show messages in the debug console (reference in QuestTaskSetting or ORK->Quests).</param>
		public void	AutoFinish(bool showNotification, bool showConsole)
		{
			if(setting.autoFinish && this.finishRequirements.Check())
			{
				this.SetFinished(ORK.Game.ActiveGroup.Leader, showNotification, showConsole, true, true);
			}
		}
		
		/// <summary>
		/// Set quest state to finished.
		/// </summary>
		/// <param name="combatant">Player combatant instance.</param>
		/// <param name="showNotification">If set to <c>true</c> show notifications.</param>
		/// <param name="showConsole">If set to <c>true</c> show messages in the debug console (reference in QuestTaskSetting or ORK->Quests).</param>
		/// <param name="getRewards">If set to <c>true</c> get rewards.</param>
		/// <param name="checkQuest">If set to <c>true</c> check quest.</param>
		public void	SetFinished(Combatant combatant, bool showNotification, bool showConsole, bool getRewards, bool checkQuest)
		{
			if(QuestStatusType.Active == status)
			{
				// No Register follows, because a finished task listens to nothing.
				this.Unregister(combatant);
				
				status = QuestStatusType.Finished;
				
				if(quest != null)
				{
					MarkNewContent.Quests.MarkEachChange(this.quest);
					
					if(showNotification)
					{
						this.quest.Notifications.taskFinished.Show(
							this,
							this.quest
						);
					}
				}
				if(showConsole && ORK.ConsoleSettings.displayQuests)
				{
					if(setting.ownConsoleFinish)
					{
						setting.finishTask.PrintNoRange(
							combatant,
							this
						);
					}
					else
					{
						ORK.ConsoleSettings.finishTask.PrintNoRange(
							combatant,
							this
						);
					}
				}
				// Rewards go to the passed combatant, and the same getRewards choice is handed on
				// to the quest.
				if(getRewards)
				{
					setting.reward.GetRewards(combatant);
				}
				// && binds tighter than ||. So finishQuest alone finishes the quest even when
				// checkQuest is false. The status is already Finished at this point, so this task
				// counts in CheckAllTasksFinished.
				if(quest != null && (checkQuest && this.quest.CheckAllTasksFinished() || setting.finishQuest))
				{
					// The two trailing false arguments are passed to the quest; this task has
					// already handled its own finish.
					this.quest.SetFinished(combatant, showNotification, showConsole, getRewards, false, false);
				}
				
				// Other tasks that wait on this one are told through this event. Their
				// TaskFinished handlers may finish or activate them during this call.
				ORK.Game.Quests.FireTaskFinished(this.setting.RealID);
				
				for(int i = 0; i < setting.finishLogText.Length; i++)
				{
					ORK.Game.Logs.LearnText(
						setting.finishLogText[i],
						showConsole
					);
				}
				this.StartGameEvent(this.setting.finishGameEvent);
			}
		}
		
		
		/// <summary>
		/// Checks if the Quest is ready to be failed.
		/// </summary>
		/// <returns><c>true</c> if the Quest can be set failed; otherwise, <c>false</c>.</returns>
		public bool CheckFail()
		{
			return this.failRequirements.Check();
		}
		/// <summary>
		/// Auto Fail check, if enabled the Quest fails.
		/// </summary>
		/// <param name="showNotification">If set to <c>true</c> show notifications.</param>
		/// <param name="showConsole">If set to <c>true</c> show messages in the debug console (reference in QuestTaskSetting or ORK->Quests).</param>
		public void	AutoFail(bool showNotification, bool showConsole)
		{
			if(setting.autoFail && this.failRequirements.Check())
			{
				this.SetFailed(ORK.Game.ActiveGroup.Leader, showNotification, showConsole);
			}
		}
		
		/// <summary>
		/// Set quest state to failed.
		/// </summary>
		/// <param name="combatant">Player combatant instance.</param>
		/// <param name="showNotification">If set to <c>true</c> show notifications.</param>
		/// <param name="showConsole">If set to <c>true</c> show messages in the debug console (reference in QuestTaskSetting or ORK->Quests).</param>
		public void	SetFailed(Combatant combatant, bool showNotification, bool showConsole)
		{
			if(QuestStatusType.Active == status)
			{
				this.Unregister(combatant);
				
				status = QuestStatusType.Failed;
				
				if(quest != null)
				{
					MarkNewContent.Quests.MarkEachChange(this.quest);
					
					if(showNotification)
					{
						this.quest.Notifications.taskFailed.Show(
							this,
							this.quest
						);
					}
				}
				if(showConsole && ORK.ConsoleSettings.displayQuests)
				{
					if(setting.ownConsoleFail)
					{
						setting.failTask.PrintNoRange(
							combatant,
							this
						);
					}
					else
					{
						ORK.ConsoleSettings.failTask.PrintNoRange(
							combatant,
							this
						);
					}
				}
				
				// A task set to failQuest takes the whole quest down with it.
				if(setting.failQuest && quest != null)
				{
					this.quest.SetFailed(
						combatant,
						showNotification,
						showConsole
					);
				}
				ORK.Game.Quests.MarkDataChanged(true);
				for(int i = 0; i < setting.failLogText.Length; i++)
				{
					ORK.Game.Logs.LearnText(
						setting.failLogText[i],
						showConsole
					);
				}
				this.StartGameEvent(this.setting.failGameEvent);
			}
		}
		#endregion Checks
		
		#region Register
		/// <summary>
		/// Register, if needed.
		/// </summary>
		/// <param name="combatant">Player combatant instance.</param>
		public void Register(Combatant combatant)
		{
			// Nothing is ever hooked unless the constructor was given register = true. The flag
			// pair keeps repeated calls from subscribing the same handlers twice.
			if(this.register && !this.isRegistered)
			{
				// The flag is set before the requirements subscribe. A requirement's Register can
				// call its auto check right away, and that can reach SetActive and then Unregister
				// inside this call. With the flag already true, that nested Unregister detaches
				// the handlers instead of leaving them attached.
				this.isRegistered = true;
				
				// Only inactive and active tasks listen for changes. Finished and failed tasks
				// hook nothing, which is why SetFinished and SetFailed only unregister.
				if(status == QuestStatusType.Inactive)
				{
					this.activateRequirements.Register(combatant);
				}
				else if(QuestStatusType.Active == status)
				{
					this.finishRequirements.Register(combatant);
					this.failRequirements.Register(combatant);
				}
			}
		}
		/// <summary>
		/// Unregister, if needed.
		/// </summary>
		/// <param name="combatant">Player combatant instance.</param>
		public void Unregister(Combatant combatant)
		{
			if(this.register && this.isRegistered)
			{
				this.isRegistered = false;
				
				if(status == QuestStatusType.Inactive)
				{
					this.activateRequirements.Unregister(combatant);
				}
				else if(QuestStatusType.Active == status)
				{
					this.finishRequirements.Unregister(combatant);
					this.failRequirements.Unregister(combatant);
				}
			}
		}
		#endregion Register
		
		#region Count
		/// <summary>
		/// Changes the Quest count.
		/// </summary>
		/// <param name="tag">Tag.</param>
		/// <param name="change">Change.</param>
		/// <param name="op">Change operator.</param>
		public void	ChangeCount(string tag, int change, FormulaOperator op)
		{
			// Counters only move for the requirements currently in play: activate while inactive,
			// finish and fail while active. Finished and failed tasks ignore count changes.
			if(status == QuestStatusType.Inactive)
			{
				this.activateRequirements.ChangeCount(tag, change, op);
			}
			else if(QuestStatusType.Active == status)
			{
				this.finishRequirements.ChangeCount(tag, change, op);
				this.failRequirements.ChangeCount(tag, change, op);
			}
		}
		#endregion Count
		
		#region Misc
		/// <summary>
		/// Get current text for the rpg quest task name.
		/// </summary>
		/// <returns>RPG quest task name.</returns>
		public string GetName()
		{
			return this.setting.GetName();
		}
		/// <summary>
		/// Get current text for the rpg quest short task name.
		/// </summary>
		/// <returns>RPG quest short task name.</returns>
		public string GetShortName()
		{
			return this.setting.GetShortName();
		}
		/// <summary>
		/// Get current text for the rpg quest task description.
		/// </summary>
		/// <returns>RPG quest task description.</returns>
		public string GetDescription()
		{
			return this.setting.GetDescription();
		}
		
		/// <summary>
		/// Gets the name of the icon text code.
		/// </summary>
		/// <returns>The icon text code.</returns>
		public string GetIconTextCode()
		{
			return this.setting.GetIconTextCode();
		}
		/// <summary>
		/// Get the quest task icon. If no icon is set for this <see cref="QuestStatusType"/>, it returns setting.GetIcon().
		/// </summary>
		/// <returns>The quest task icon texture.</returns>
		public Texture GetIcon()
		{
			// Each status can have its own icon in the current language. Without one, the
			// setting's general icon is used.
			if(this.status == QuestStatusType.Inactive && setting.useInactiveIcon)
			{
				return setting.inactiveIcon[ORK.Game.Language].icon;
			}
			else if(QuestStatusType.Active == this.status && setting.useActiveIcon)
			{
				return setting.activeIcon[ORK.Game.Language].icon;
			}
			else if(QuestStatusType.Finished == this.status && setting.useFinishedIcon)
			{
				return setting.finishedIcon[ORK.Game.Language].icon;
			}
			else if(QuestStatusType.Failed == this.status && setting.useFailedIcon)
			{
				return setting.failedIcon[ORK.Game.Language].icon;
			}
			return this.setting.GetIcon();
		}
		#endregion Misc
		
		#region IContent
		/// <summary>
		/// Get id of the quest task.
		/// </summary>
		/// <returns>ID of the quest task.</returns>
		public int ID
		{
			get
			{
				return setting.ID;
			}
		}
		/// <summary>
		/// Get type id of the quest task.
		/// </summary>
		/// <returns>Type ID of the quest task.</returns>
		public int TypeID
		{
			get
			{
				return setting.TypeID;
			}
		}
		/// <summary>
		/// Gets the type content for this quest task type, which can be used for grouping.
		/// </summary>
		/// <returns>The type content.</returns>
		public IContentSimple GetTypeContent()
		{
			return this.setting.GetTypeContent();
		}
		/// <summary>
		/// Get quest task data text for display.
		/// </summary>
		/// <returns>Quest task data text.</returns>
		/// <param name="c">Combatant.</param>
		public string GetInfo(Combatant c)
		{
			return this.setting.GetInfo(c);
		}
		/// <summary>
		/// Get quest task content.
		/// </summary>
		/// <returns>Quest task content.</returns>
		public GUIContent GetContent()
		{
			return new GUIContent(this.GetName(), this.GetIcon());
		}
		#endregion IContent
		
		#region Save/Load
		public DataObject	SaveGame()
		{
			DataObject data = new DataObject();
			
			// All three requirement states are saved whatever the status, so counters survive a
			// task going back to inactive.
			data.SetEnum<QuestStatusType>("status", this.status);
			
			data.Set("activateRequirements", this.activateRequirements.SaveGame());
			data.Set("finishRequirements", this.finishRequirements.SaveGame());
			data.Set("failRequirements", this.failRequirements.SaveGame());
			
			return data;
		}
		public void	LoadGame(DataObject data)
		{
			// The requirements are rebuilt first, so their arrays follow the current settings and
			// not the saved sizes.
			this.InitRequirements();
			if(data != null)
			{
				data.Get<QuestStatusType>("status", ref this.status);
				
				this.activateRequirements.LoadGame(data.GetFile("activateRequirements"));
				this.finishRequirements.LoadGame(data.GetFile("finishRequirements"));
				this.failRequirements.LoadGame(data.GetFile("failRequirements"));
			}
		}
		#endregion Save/Load
		
		#region TaskReq
		/// <summary>
		/// Quest task requirements.
		/// </summary>
		public class TaskReq : ISaveData
		{
			/// <summary>
			/// Quest task reference.
			/// </summary>
			public QuestTask task;
			
			
			/// <summary>
			/// The setting.
			/// </summary>
			public QuestTaskRequirements setting;
			/// <summary>
			/// Auto check.
			/// </summary>
			public QuestAutoCheck autoCheck;
			/// <summary>
			/// Finished tasks: id is equal to quest setting element id.
			/// </summary>
			public bool[] finishedTask;
			/// <summary>
			/// Item quantities: id is equal to quest setting element id.
			/// </summary>
			public int[] item;
			/// <summary>
			/// Enemy kills: id is equal to quest setting element id.
			/// </summary>
			public int[] enemyKill;
			/// <summary>
			/// Scene object counter: id is equal to quest setting element id.
			/// </summary>
			public int[] count;
			
			/// <summary>
			/// Flag needed to mark as finish requirement for notifications.
			/// </summary>
			public bool isFinishRequirement = false;
			
			
			/// <summary>
			/// Initializes a new instance of the <see cref="MivoDor.QuestTask+TaskReq"/> class.
			/// </summary>
			public TaskReq(QuestTask task, QuestTaskRequirements setting, QuestAutoCheck autoCheck, bool isFinishRequirement)
			{
				this.task = task;
				this.setting = setting;
				this.autoCheck = autoCheck;
				this.isFinishRequirement = isFinishRequirement;
				
				this.Init();
			}
			/// <summary>
			/// Init this instance.
			/// </summary>
			private void	Init()
			{
				// The tracked arrays match the configured entries index for index. All start at
				// false or 0.
				this.finishedTask = new bool[setting.finishedTask.Length];
				this.item = new int[setting.item.Length];
				this.enemyKill = new int[setting.enemyKill.Length];
				this.count = new int[setting.count.Length];
			}
			
			#region Requirement Checks
			/// <summary>
			/// Check requirements.
			/// </summary>
			/// <returns><c>true</c>, if all requirements are met, <c>false</c> otherwise.</returns>
			public bool	Check()
			{
				// This short-circuits in this order, so the variable check only runs when tasks,
				// items, kills and counts all pass.
				return this.CheckTasks() && this.CheckItems() && this.CheckEnemyKills()
					&& this.CheckCount() && this.setting.variables.CheckVariables();
			}
			/// <summary>
			/// Check task requirements.
			/// </summary>
			/// <returns><c>true</c>, if all requirements are met, <c>false</c> otherwise.</returns>
			private bool	CheckTasks()
			{
				// With an empty list the category passes. Needed.One returns true at the first met
				// entry; Needed.All returns false at the first unmet one. Reaching the end means
				// all were met under All, or none were met under One.
				if(setting.finishedTask.Length > 0)
				{
					// check needed tasks
					for(int index = 0; index < setting.finishedTask.Length; index++)
					{
						// check task
						if (this.finishedTask[index])
						{
							// needed is one
							if (Needed.One == setting.finishedTasksNeeded)
							{
								return true;
							}
						}
						// task not finished, all needed
						else if (Needed.All == setting.finishedTasksNeeded)
						{
							return false;
						}
					}
					
					// check if all finished
					if (Needed.All == this.setting.finishedTasksNeeded)
					{
						return true;
					}
					return false;
				}
				
				return true;
			}
			/// <summary>
			/// Check item requirements.
			/// </summary>
			/// <returns><c>true</c>, if all requirements are met, <c>false</c> otherwise.</returns>
			private bool	CheckItems()
			{
				if(setting.item.Length > 0)
				{
					// check items
					for(int index = 0; index < setting.item.Length; index++)
					{
						// check item quantity
						if (this.item[index] >= this.setting.item[index].quantity)
						{
							// needed is one
							if (Needed.One == this.setting.itemsNeeded)
							{
								return true;
							}
						}
						// quantity not reached, all needed
						else if (Needed.All == this.setting.itemsNeeded)
						{
							return false;
						}
					}
					if (Needed.All == this.setting.itemsNeeded)
					{
						return true;
					}
					return false;
				}
				
				return true;
			}
			/// <summary>
			/// Check enemy kill requirements.
			/// </summary>
			/// <returns><c>true</c>, if all requirements are met, <c>false</c> otherwise.</returns>
			private bool	CheckEnemyKills()
			{
				if(setting.enemyKill.Length > 0)
				{
					// check enemy kills
					for(int index = 0; index < this.setting.enemyKill.Length; index++)
					{
						// check kill count
						if (this.enemyKill[index] >= this.setting.enemyKill[index].quantity)
						{
							// needed is one
							if (Needed.One == this.setting.enemyKillsNeeded)
							{
								return true;
							}
						}
						// requirement not reached, all needed
						else if (Needed.All == this.setting.enemyKillsNeeded)
						{
							return false;
						}
					}
					
					if (Needed.All == this.setting.enemyKillsNeeded)
					{
						return true;
					}
					return false;
				}
				
				return true;
			}
			/// <summary>
			/// Check count requirements.
			/// </summary>
			/// <returns><c>true</c>, if all requirements are met, <c>false</c> otherwise.</returns>
			private bool	CheckCount()
			{
				if(setting.count.Length > 0)
				{
					// check counts
					for(int index = 0; index < this.setting.count.Length; index++)
					{
						// check count
						if (this.count[index] >= this.setting.count[index].targetCount)
						{
							// needed is one
							if (Needed.One == this.setting.countsNeeded)
							{
								return true;
							}
						}
						// requirement not reached, all needed
						else if (Needed.All == this.setting.countsNeeded)
						{
							return false;
						}
					}
					
					if (Needed.All == setting.countsNeeded)
					{
						return true;
					}
					return false;
				}
				return true;
			}
			#endregion Requirement Checks
			
			#region Register/Unregister
			/// <summary>
			/// Register the needed events for checking, if applicable.
			/// </summary>
			public void	Register(Combatant combatant)
			{
				bool callCheck = false;
				
				if(setting.finishedTask.Length > 0)
				{
					ORK.Game.Quests.TaskFinished += this.TaskFinished;
					
					for(int index = 0; index < this.setting.finishedTask.Length; index++)
					{
						// A task with no instance yet counts as not finished.
						QuestTask taskInstance = ORK.Game.Quests.GetTask(this.setting.finishedTask[index]);
						if (taskInstance != null
							&& taskInstance.IsFinished())
						{
							callCheck = true;
							this.finishedTask[index] = true;
						}
					}
				}
				
				if (setting.item.Length > 0
					&& combatant != null)
				{
					combatant.Inventory.ContentChanged += this.InventoryChanged;
					
					// get item count in inventory
					for(int i = 0; i < setting.item.Length; i++)
					{
						// Non-collect items count what is held now, so the counter is seeded from
						// the inventory. Collect items start from the saved or zero counter and
						// count only later changes.
						if(!setting.item[i].collect)
						{
							callCheck = true;
							this.item[i] = combatant.Inventory.GetCount(this.setting.item[i].CreateShortcut());
						}
					}
				}
				
				// register enemy kill
				if(setting.enemyKill.Length > 0)
				{
					ORK.Battle.EnemyKilled += this.EnemyKilled;
				}
				
				// register custom variable events
				if(setting.variables.Has)
				{
					ORK.Game.Variables.Changed += this.VariablesChanged;
				}
				
				// The auto check runs only after every handler is subscribed. A nested status
				// change then unregisters the complete set.
				if(callCheck)
				{
					this.autoCheck(true, true);
				}
			}
			/// <summary>
			/// Unregister the needed events for checking, if applicable.
			/// </summary>
			public void	Unregister(Combatant combatant)
			{
				if(setting.finishedTask.Length > 0)
				{
					ORK.Game.Quests.TaskFinished -= this.TaskFinished;
				}
				
				// This mirrors Register's conditions. The inventory handler is removed only from
				// the combatant that is passed in, so it has to be the same one used for Register.
				// With a null combatant, no inventory handler is added or removed.
				if (setting.item.Length > 0
					&& combatant != null)
				{
					combatant.Inventory.ContentChanged -= this.InventoryChanged;
				}
				
				// unregister enemy kill
				if(setting.enemyKill.Length > 0)
				{
					ORK.Battle.EnemyKilled -= this.EnemyKilled;
				}
				
				// unregister custom variable events
				if(setting.variables.Has)
				{
					ORK.Game.Variables.Changed -= this.VariablesChanged;
				}
			}
			#endregion Register/Unregister
			
			#region Checking Events
			/// <summary>
			/// Task finished notification.
			/// </summary>
			/// <param name="taskID">Quest task.</param>
			public void	TaskFinished(int taskID)
			{
				bool callCheck = false;
				
				// search for quest task id
				for(int i = 0; i < this.setting.finishedTask.Length; i++)
				{
					// The loop does not stop at the first match, so a task listed twice is marked
					// in every slot.
					if(this.setting.finishedTask[i] == taskID)
					{
						this.finishedTask[i] = true;
						callCheck = true;
					}
				}
				
				if(callCheck)
				{
					this.autoCheck(true, true);
				}
			}
			/// <summary>
			/// Inventory content changed - Item changed in inventory.
			/// </summary>
			/// <param name="inventory">Inventory.</param>
			/// <param name="type">Type.</param>
			/// <param name="id">Identifier.</param>
			/// <param name="level">Level.</param>
			/// <param name="quantity">Quantity.</param>
			public void	InventoryChanged(Inventory inventory, ItemDropType type, int id, int level, int quantity, IInventoryShortcut shortcut, bool showNotification, bool showConsole)
			{
				bool changed = false;
				for(int index = 0; index < this.setting.item.Length; index++)
				{
					if(this.setting.item[index].Check(type, id, level, quantity))
					{
						// The quantity is a signed change, so removals lower the counter.
						this.item[index] += quantity;
						
						// The counter is clamped at 0 below. Above, it is capped at the required
						// quantity unless overcount is allowed. Example: need 5, have 4, gain 3
						// gives 5.
						if(this.item[index] < 0)
						{
							this.item[index] = 0;
						}
						else if(!this.setting.item[index].allowOvercount
						        && this.item[index] > this.setting.item[index].quantity)
						{
							this.item[index] = this.setting.item[index].quantity;
						}
						
						// Progress notices are shown only for finish requirements. Activate and
						// fail requirements update silently.
						if(this.isFinishRequirement)
						{
							this.task.quest.Notifications.itemRequirement.Show(
								(shortcut == null ? this.setting.item[index].CreateShortcut() : shortcut),
								this.item[index],
								this.setting.item[index].quantity,
								this.task,
								this.task.quest
							);
						}
						
						changed = true;
					}
				}
				
				// The auto check and the data-changed mark run once per event, even when several
				// entries matched.
				if(changed)
				{
					this.autoCheck(true, true);
					
					ORK.Game.Quests.MarkDataChanged(true);
				}
			}
			/// <summary>
			/// Enemy killed event.
			/// </summary>
			/// <param name="enemy">Enemy.</param>
			public void	EnemyKilled(Combatant enemy)
			{
				bool changed = false;
				for(int index = 0; index < this.setting.enemyKill.Length; index++)
				{
					// check kill
					if(this.setting.enemyKill[index].Check(enemy)
						&& (this.setting.enemyKill[index].allowOvercount
						    || this.enemyKill[index] < this.setting.enemyKill[index].quantity))
					{
						this.enemyKill[index]++;
						
						if(this.isFinishRequirement)
						{
							IContentSimple combatant = null;
							// The notice shows the combatant type or the single combatant,
							// matching how the kill requirement is configured.
							if(this.setting.enemyKill[index].useCombatantType)
							{
								combatant = ORK.CombatantTypes.Get(this.setting.enemyKill[index].combatantTypeID);
							}
							else
							{
								combatant = ORK.Combatants.Get(this.setting.enemyKill[index].combatantID);
							}
							
							this.task.quest.Notifications.enemyRequirement.Show(
								combatant,
								this.enemyKill[index],
								this.setting.enemyKill[index].quantity,
								this.task,
								this.task.quest
							);
						}
						
						changed = true;
					}
				}
				
				if(changed)
				{
					this.autoCheck(true, true);
					
					ORK.Game.Quests.MarkDataChanged(true);
				}
			}
			/// <summary>
			/// Changes the counter.
			/// Triggered by events or the quest handler directly.
			/// </summary>
			/// <param name="tag">Tag.</param>
			/// <param name="change">Change.</param>
			/// <param name="op">Change operator.</param>
			public void	ChangeCount(string tag, int change, FormulaOperator op)
			{
				bool changed = false;
				for(int i = 0; i < this.setting.count.Length; i++)
				{
					// Tags are matched by exact string equality. Every entry with the same tag is
					// changed.
					if(this.setting.count[i].tag == tag)
					{
						// The operator decides how change is applied to the counter.
						ValueHelper.UseOperator(ref this.count[i], change, op);
						changed = true;
						
						// Only the upper bound is enforced here. Unlike items, a count can go
						// below 0.
						if(!this.setting.count[i].allowOvercount
						    && this.count[i] > this.setting.count[i].targetCount)
						{
							this.count[i] = this.setting.count[i].targetCount;
						}
						
						if(this.isFinishRequirement)
						{
							this.task.quest.Notifications.countRequirement.Show(
								ORK.SceneObjects.Get(
									this.setting.count[i].sceneObjectID
								),
								this.count[i],
								this.setting.count[i].targetCount,
								this.task,
								this.task.quest
							);
						}
					}
				}
				
				if(changed)
				{
					this.autoCheck(true, true);
					
					ORK.Game.Quests.MarkDataChanged(true);
				}
			}
			/// <summary>
			/// Variables changed.
			/// </summary>
			public void	VariablesChanged()
			{
				// Any variable change triggers a full check, since no variable data is passed in.
				this.autoCheck(true, true);
			}
			#endregion Checking Events
			
			#region Save/Load
			/// <summary>
			/// Get current quest task requirements state for saving.
			/// </summary>
			/// <returns>The game.</returns>
			public DataObject	SaveGame()
			{
				DataObject data = new DataObject();
				
				data.Set("finishedTask", this.finishedTask);
				data.Set("item", this.item);
				data.Set("enemyKill", this.enemyKill);
				data.Set("count", this.count);
				
				return data;
			}
			/// <summary>
			/// Loads the current quest task requirements state.
			/// </summary>
			/// <param name="data">Data object to load data from.</param>
			public void	LoadGame(DataObject data)
			{
				// The arrays are recreated at the current setting lengths before copying saved
				// values in.
				this.Init();
				
				if(data != null)
				{
					bool[] boolArray = null;
					data.Get("finishedTask", out boolArray);
					// Equal lengths take the loaded array as is. Otherwise only the overlap is
					// copied. Example: 3 saved entries against 5 configured copies the first 3 and
					// leaves the last 2 false. 5 saved against 3 drops the last 2.
					if(boolArray.Length == this.finishedTask.Length)
					{
						this.finishedTask = boolArray;
					}
					else
					{
						Array.Copy(boolArray, this.finishedTask, Mathf.Min(boolArray.Length, this.finishedTask.Length));
					}
					
					int[] numberArray = null;
					data.Get("item", out numberArray);
					// Same rule as the finished tasks, with missing item counts left at 0.
					if(numberArray.Length == this.item.Length)
					{
						this.item = numberArray;
					}
					else
					{
						Array.Copy(numberArray, this.item, Mathf.Min(numberArray.Length, this.item.Length));
					}
					
					numberArray = null;
					data.Get("enemyKill", out numberArray);
					if(numberArray.Length == this.enemyKill.Length)
					{
						this.enemyKill = numberArray;
					}
					else
					{
						Array.Copy(numberArray, this.enemyKill, Mathf.Min(numberArray.Length, this.enemyKill.Length));
					}
					
					numberArray = null;
					data.Get("count", out numberArray);
					if(numberArray.Length == this.count.Length)
					{
						this.count = numberArray;
					}
					else
					{
						Array.Copy(numberArray, this.count, Mathf.Min(numberArray.Length, this.count.Length));
					}
				}
			}
			#endregion Save/Load
		}
		#endregion TaskReq
	}
}
