using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// ORK game quest handler.
	/// </summary>
	public class QuestHandler : ISaveData
	{
		/// <summary>
		/// Backing delegates for the Changed and TaskFinished events; null while no listener is
		/// subscribed, so each raise checks for null first.
		/// </summary>
		private Notify changedHandler;
		private QuestTaskFinished taskFinishedHandler;

		public event Notify Changed 
		{
			add
			{
				changedHandler += value;
			}
			remove
			{
				changedHandler -= value;
			}
		}

		public event QuestTaskFinished TaskFinished 
		{
			add
			{
				taskFinishedHandler += value;
			}
			remove
			{
				taskFinishedHandler -= value;
			}
		}

		/// <summary>
		/// Owned quests keyed by quest ID; a quest ID appears at most once, since AddQuest refuses
		/// an ID already present.
		/// </summary>
		Dictionary<int,Quest> quests = new Dictionary<int, Quest>();
		/// <summary>
		/// IDs of quests currently active, kept in step with the quests by QuestActivated,
		/// QuestInactivated and UpdateActiveQuestCount; its count is what the active-quest limit is
		/// measured against.
		/// </summary>
		HashSet<int> activeQuests = new HashSet<int>();
		/// <summary>
		/// Every quest ID ever given to the player, kept after removal so that adding it again
		/// counts as a repeat add, not a first add; saved and loaded with the game.
		/// </summary>
		List<int> addedQuests = new List<int>();
		/// <summary>
		/// Type IDs of quests flagged as new content, rebuilt lazily by UpdateLists whenever
		/// dataChanged is set.
		/// </summary>
		List<int> newQuestTypes = new List<int>();
		/// <summary>
		/// dataChanged makes newQuestTypes stale; markFireChanged makes the next FireChanged raise
		/// the event, after which it is reset.
		/// </summary>
		bool dataChanged = false;
		bool markFireChanged = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.QuestHandler"/> class.
		/// </summary>
		public QuestHandler()
		{
			// Resets the lists and sets both flags, so the first FireChanged after construction
			// raises Changed.
			this.Clear ();
			ORK.Game.PlayerHandler.Changed += PlayerChanged;
		}

		/// <summary>
		/// Clears all variables.
		/// </summary>
		public void Clear()
		{
			this.activeQuests.Clear ();
			this.quests.Clear ();
			this.addedQuests.Clear ();
			this.newQuestTypes.Clear ();
			this.MarkDataChanged (true);
		}

		/// <summary>
		/// Calls the changed event.
		/// </summary>
		public void FireChanged()
		{
			// Raises at most once per marked change, however many changes were marked since the
			// last call.
			if(this.markFireChanged)
			{
				this.markFireChanged = false;
				
				if(this.changedHandler != null)
				{
					this.changedHandler();
				}
				
				// Markers are rebuilt after the listeners have run, from the active quests at that
				// moment.
				this.ResetNavigationMarkers();
			}
		}

		/// <summary>
		/// A later call with false clears a pending fire request from an earlier call with true.
		/// </summary>
		public void MarkDataChanged(bool fireChanged)
		{
			this.dataChanged = true;
			this.markFireChanged = fireChanged;
		}

		/// <summary>
		/// Checks the game if it should fire its changed event.
		/// </summary>
		public void CheckDataChanged()
		{
			// Re-arms the event only while the new-content lists are still stale; UpdateLists
			// clears dataChanged.
			if(this.dataChanged)
			{
				this.markFireChanged = true;
			}
		}

		/// <summary>
		/// Fires the quest task finished event.
		/// </summary>
		/// <param name="taskID">Task ID.</param>
		public void FireTaskFinished(int taskID)
		{
			if(this.taskFinishedHandler != null)
			{
				this.taskFinishedHandler(taskID);
			}
			
			this.MarkDataChanged (true);
		}
		
		//player changed event
		public void PlayerChanged(Combatant newPlayer, Combatant oldPlayer)
		{
			foreach(KeyValuePair<int,Quest> pair in this.quests)
			{
				// Unregisters from the old player before registering with the new one, so no quest
				// stays bound to both.
				pair.Value.Unregister(oldPlayer);
				pair.Value.Register(newPlayer);
			}
		}
		
		/// <summary>
		/// Registers the quests to the current player.
		/// </summary>
		public void RegisterAfterLoad(Combatant player)
		{
			foreach(KeyValuePair<int,Quest> pair in this.quests)
			{
				pair.Value.Register(player);
			}
		}

		/// <summary>
		/// Collects each distinct type ID that has at least one quest with new content, then marks
		/// the lists as current.
		/// </summary>
		private void UpdateLists()
		{
			this.newQuestTypes.Clear ();

			foreach(KeyValuePair<int,Quest> pair in this.quests)
			{
				if(pair.Value.IsNewContent)
				{
					if(!this.newQuestTypes.Contains(pair.Value.TypeID))
					{
						this.newQuestTypes.Add (pair.Value.TypeID);
					}
				}
			}

			this.dataChanged = false;
		}

		//has a quest
		/// <summary>
		/// Determines whether quest identifier is added.
		/// </summary>
		/// <returns><c>true</c> if the 
		/// quest is added; otherwise, <c>false</c>.</returns>
		/// <param name="questID">Quest ID.</param>
		public bool HasQuest(int questID)
		{
			return this.quests.ContainsKey (questID);
		}
		
		//has quests
		/// <summary>
		/// Determines whether the player has any quests.
		/// </summary>
		/// <returns><c>true</c> if the player has any quests; otherwise, <c>false</c>.</returns>
		public bool HasQuests()
		{
			return (this.quests.Count > 0);
		}
		
		/// <summary>
		/// Determines whether the player has any quest with the specified status.
		/// </summary>
		/// <returns><c>true</c> if the player has any quest with the specified status; otherwise, <c>false</c>.</returns>
		/// <param name="status">Status.</param>
		public bool HasQuests(QuestStatusType status)
		{
			foreach(KeyValuePair<int,Quest> pair in this.quests)
			{
				if(pair.Value.IsStatus (status))
				{
					return true;
				}
			}
			
			return false;
		}
		
		//has not ended quests
		/// <summary>
		/// Determines whether the player has inactive or active quests.
		/// </summary>
		/// <returns><c>true</c> if has not ended quests; otherwise, <c>false</c>.</returns>
		public bool HasNotEndedQuests()
		{
			foreach(KeyValuePair<int,Quest> pair in this.quests)
			{
				if(pair.Value.IsInactive() || pair.Value.IsActive())
				{
					return true;
				}
			}
			
			return false;
		}
		
		//has ended quests
		public bool HasEndedQuests()
		{
			foreach(KeyValuePair<int,Quest> pair in this.quests)
			{
				if(pair.Value.IsFinished() || pair.Value.IsFailed ())
				{
					return true;
				}
			}
			
			return false;
		}
		
		//get quest
		/// <summary>
		/// Gets the quest with the specifed quest ID.
		/// </summary>
		/// <returns>The quest.</returns>
		/// <param name="questID">Quest ID.</param>
		public Quest GetQuest(int questID)
		{
			Quest quest;
			if(this.quests.TryGetValue (questID, out quest))
			{
				return quest;
			}
			
			return null;
		}
		
		/// <summary>
		/// Gets the quest task with the specified task ID.
		/// </summary>
		/// <returns>The task.</returns>
		/// <param name="taskID">Task ID.</param>
		public QuestTask GetTask(int taskID)
		{
			// Task settings give the owning quest ID; returns null when the player does not have
			// that quest or the quest lacks the task.
			QuestTaskSetting task = ORK.QuestTasks.Get (taskID);

			Quest quest = this.GetQuest (task.questID);
			
			if(quest != null)
			{
				QuestTask questTask = quest.GetTask(taskID);
				
				if(questTask != null)
				{
					return questTask;
				}
			}
			
			return null;
		}
		
		//add quest
		/// <summary>
		/// Gives a quest to the player.
		/// </summary>
		/// <returns><c>true</c> if the quest was added; otherwise, <c>false</c>.</returns>
		/// <param name="questID">Quest ID.</param>
		/// <param name="ignoreRequirements">If set to <c>true</c> ignore requirements.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console text.</param>
		public bool AddQuest(int questID, bool ignoreRequirements, bool showNotification, bool showConsole)
		{
			// Requirements are checked against the active group's leader, and console texts and
			// activation are done for the same combatant.
			Combatant currentPlayer = ORK.Game.ActiveGroup.Leader;
			
			//do not add two equal quests
			if(!this.HasQuest (questID))
			{
				//check requirements
				if(ignoreRequirements || ORK.Quests.Get (questID).CheckRequirements (currentPlayer))
				{
					// Adding a quest already owned does nothing and returns false, and so does
					// failing the requirements unless they are ignored.
					Quest quest = new Quest(questID, true, false, false, false);
					
					// A quest given before, even if removed since, is marked as a repeat add; only
					// the very first add uses MarkFirstAdd.
					if(this.addedQuests.Contains (questID))
					{
						MarkNewContent.Quests.MarkEachAdd(quest);
					}
					else
					{
						this.addedQuests.Add (questID);
						MarkNewContent.Quests.MarkFirstAdd (quest);
					}
					
					// The quest is stored before SetActive runs, so the active-limit check in
					// QuestActivated sees it among the owned quests.
					this.quests.Add (questID, quest);

					if(showNotification)
					{
						quest.Notifications.questAdded.Show(quest);
					}

					if(showConsole && ORK.ConsoleSettings.displayQuests)
					{
						if(quest.Setting.ownConsoleAdd)
						{
							quest.Setting.addQuest.PrintNoRange(currentPlayer, quest);
						}
						else
						{
							ORK.ConsoleSettings.addQuest.PrintNoRange(currentPlayer, quest);
						}
					}

					// Runs the initial checks before activation, so the quest starts active from
					// its checked state.
					quest.InitialChecks(true, true);

					quest.SetActive(currentPlayer, showNotification, showConsole);

					for(int i=0; i < quest.Setting.addLogText.Length; i++)
					{
						ORK.Game.Logs.LearnText(quest.Setting.addLogText[i], showConsole);
					}

					// Raises Changed on the next FireChanged and marks the new-content lists as
					// stale.
					this.MarkDataChanged (true);

					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Removes a quest from the player.
		/// </summary>
		/// <param name="questID">Quest ID.</param>
		/// <param name="showConsole">If set to <c>true</c> show console text.</param>
		public void RemoveQuest(int questID, bool showConsole)
		{
			Quest quest;
			if(quests.TryGetValue (questID, out quest))
			{
				Combatant currentPlayer = ORK.Game.ActiveGroup.Leader;
				
				// Removed from the dictionary first; the active-quest bookkeeping below still
				// reads the status from the removed instance.
				this.quests.Remove (questID);
				quest.Unregister(currentPlayer);
				
				if(showConsole && ORK.ConsoleSettings.displayQuests)
				{
					if(quest.Setting.ownConsoleRemove)
					{
						quest.Setting.removeQuest.PrintNoRange(currentPlayer, quest);
					}
					else
					{
						ORK.ConsoleSettings.removeQuest.PrintNoRange(currentPlayer, quest);
					}
				}
				
				// QuestInactivated marks the data changed itself, so only the other branch needs
				// to mark it.
				if(quest.IsActive())
				{
					this.QuestInactivated (questID);
				}
				else
				{
					//the count of active quests has not changed
					this.MarkDataChanged (true);
				}
			}
		}

		/// <summary>
		/// Removes all quests of the specified type.
		/// </summary>
		/// <param name="typeID">Quest type ID.</param>
		public void RemoveQuestType(bool checkParent, int typeID, bool showConsole)
		{
			// Collects quests of every status; collecting first keeps the dictionary from being
			// changed during enumeration.
			List<Quest> quests = this.GetQuestsByType(checkParent, typeID, true, true, true, true);
			
			if(quests.Count > 0)
			{
				Combatant currentPlayer = ORK.Game.ActiveGroup.Leader;
				
				for(int i=0; i<quests.Count; i++)
				{
					if(quests[i] != null)
					{
						this.quests.Remove (quests[i].ID);
						quests[i].Unregister(currentPlayer);

						if(showConsole && ORK.ConsoleSettings.displayQuests)
						{
							if(quests[i].Setting.ownConsoleRemove)
							{
								quests[i].Setting.removeQuest.PrintNoRange(currentPlayer, quests[i]);
							}
							else
							{
								ORK.ConsoleSettings.removeQuest.PrintNoRange(currentPlayer, quests[i]);
							}
						}
						
						if(quests[i].IsActive())
						{
							this.QuestInactivated (quests[i].ID);
						}
					}
				}
				
				this.MarkDataChanged (true);
			}
		}

		/// <summary>
		/// Removes all quests.
		/// </summary>
		public void RemoveAllQuests(bool showConsole)
		{
			if(this.quests.Count > 0)
			{
				Combatant currentPlayer = ORK.Game.ActiveGroup.Leader;
				
				// Removal is deferred to Clear after the loop, since the dictionary cannot be
				// changed while it is enumerated.
				foreach(KeyValuePair<int,Quest> pair in this.quests)
				{
					pair.Value.Unregister(currentPlayer);

					if(showConsole && ORK.ConsoleSettings.displayQuests)
					{
						if(pair.Value.Setting.ownConsoleRemove)
						{
							pair.Value.Setting.removeQuest.PrintNoRange(currentPlayer, pair.Value);
						}
						else
						{
							ORK.ConsoleSettings.removeQuest.PrintNoRange(currentPlayer, pair.Value);
						}
					}
					
					if(pair.Value.IsActive())
					{
						this.QuestInactivated (pair.Value.ID);
					}
				}
				
				this.quests.Clear ();

				this.MarkDataChanged (true);
			}
		}
		
		/// <summary>
		/// Call when a quest has been activated, will update the internal active quest list.
		/// </summary>
		/// <param name="questID">Quest ID.</param>
		public void QuestActivated(int questID, bool showNotification, bool showConsole)
		{
			// Adding an ID already in the set leaves the count unchanged, so repeat calls cannot
			// trigger the limit.
			this.activeQuests.Add (questID);
			
			//check overflow
			if(this.activeQuests.Count > ORK.QuestSettings.activeQuests)
			{
				Combatant currentPlayer = ORK.Game.ActiveGroup.Leader;
				
				foreach(KeyValuePair<int,Quest> pair in this.quests)
				{
					if(pair.Key != questID && pair.Value.IsActive ())
					{
						// SetInactive is expected to call back into QuestInactivated, which
						// removes the ID from the set; the break ends enumeration before any
						// further change.
						pair.Value.SetInactive(currentPlayer, showNotification, showConsole);
						break;
					}
				}
			}

			this.MarkDataChanged (true);
		}
		
		/// <summary>
		/// Call when a quest has been inactivated, will update the internal active quest list.
		/// </summary>
		/// <param name="questID">Quest ID.</param>
		public void QuestInactivated(int questID)
		{
			if(this.activeQuests.Contains (questID))
			{
				this.activeQuests.Remove (questID);
			}

			this.MarkDataChanged (true);
		}

		/// <summary>
		/// Updates the active quest count.
		/// </summary>
		public void UpdateActiveQuestCount()
		{
			// Rebuilds the set from quest states, for use after loading when no activation calls
			// have been made.
			this.activeQuests.Clear ();

			foreach(KeyValuePair<int,Quest> pair in this.quests)
			{
				if(pair.Value.IsActive())
				{
					this.activeQuests.Add (pair.Key);
				}
			}
		}

		/// <summary>
		/// Determines whether the player has new quests for the specified types.
		/// </summary>
		/// <returns><c>true</c> if the player has new quest of the 
		/// specified type; otherwise, <c>false</c>.</returns>
		/// <param name="types">Quest type ID list.</param>
		public bool HasNewTypes(bool checkParent, List<int> types)
		{
			if(this.dataChanged)
			{
				this.UpdateLists ();
			}

			// With no new content at all, no type can match, so the type lookups are skipped.
			if(this.newQuestTypes.Count > 0)
			{
				for(int i=0; i<types.Count; i++)
				{
					// Negative entries in types are skipped.
					if(types[i] >= 0 && this.HasNewQuests(checkParent, types[i]))
					{
						return true;
					}
				}
			}
			
			return false;
		}

		/// <summary>
		/// Determines whether the player has new quests for the specified type.
		/// </summary>
		/// <returns><c>true</c> if the player has new quests; otherwise, <c>false</c>.</returns>
		/// <param name="typeID">Quest type ID.</param>
		public bool HasNewQuests(bool checkParent, int typeID)
		{
			if(this.dataChanged)
			{
				this.UpdateLists ();
			}

			// Caches type IDs already found not to be subtypes, so each is looked up at most once
			// per call.
			List<int> tempIDs = new List<int> ();
			
			for(int i=0; i<this.newQuestTypes.Count; i++)
			{
				if(this.newQuestTypes[i] == typeID)
				{
					return true;
				}
				else if(checkParent)
				{
					if(!tempIDs.Contains (this.newQuestTypes[i]))
					{
						if(ORK.QuestTypes.Get(this.newQuestTypes[i]).IsSubTypeOf(typeID))
						{
							return true;
						}
						
						tempIDs.Add (this.newQuestTypes[i]);
					}
				}
			}
			
			return false;
		}

		/// <summary>
		/// Gets the types for the specified status.
		/// </summary>
		/// <returns>List of type Ids.</returns>
		/// <param name="parentType">Quest type.</param>
		/// <param name="addInactive">If set to <c>true</c> add inactive status.</param>
		/// <param name="addActive">If set to <c>true</c> add active status.</param>
		/// <param name="addFinished">If set to <c>true</c> add finished status.</param>
		/// <param name="addFailed">If set to <c>true</c> add failed status.</param>
		public List<int> GetTypes(int parentType, bool addInactive, bool addActive, bool addFinished, bool addFailed)
		{
			List<int> types = new List<int> ();
			
			foreach(KeyValuePair<int,Quest> pair in this.quests)
			{
				if((pair.Value.IsInactive() && addInactive) || (pair.Value.IsActive() && addActive) || 
				   (pair.Value.IsFinished() && addFinished) || (pair.Value.IsFailed () && addFailed))
				{
					// Each matching quest's type adds its IDs to the list under parentType;
					// duplicates depend on AddTypeToList.
					ORK.QuestTypes.Get(pair.Value.Setting.questTypeID).AddTypeToList (parentType, ref types);
				}
			}
			
			return types;
		}

		/// <summary>
		/// Determines whether the player has any quest of the specified type.
		/// </summary>
		/// <returns><c>true</c> if the player has the type for the specified type; otherwise, <c>false</c>.</returns>
		/// <param name="typeID">Type ID.</param>
		/// <param name="addInactive">If set to <c>true</c> add inactive.</param>
		/// <param name="addActive">If set to <c>true</c> add active.</param>
		/// <param name="addFinished">If set to <c>true</c> add finished.</param>
		/// <param name="addFailed">If set to <c>true</c> add failed.</param>
		public bool HasType(bool checkParent, int typeID, bool addInactive, bool addActive, bool addFinished, bool addFailed)
		{
			List<int> foundTypes = new List<int> ();
			
			foreach(KeyValuePair<int,Quest> pair in this.quests)
			{
				// A direct type match returns at once; otherwise, with checkParent, each distinct
				// quest type is tested once for being a subtype of typeID.
				if(typeID == pair.Value.Setting.questTypeID &&
				   ((pair.Value.IsInactive() && addInactive) || (pair.Value.IsActive() && addActive) || 
				   (pair.Value.IsFinished() && addFinished) || (pair.Value.IsFailed () && addFailed)))
				{
					return true;
				}
				
				if(checkParent &&
				   ((pair.Value.IsInactive() && addInactive) || (pair.Value.IsActive() && addActive) || 
				 (pair.Value.IsFinished() && addFinished) || (pair.Value.IsFailed () && addFailed)))
				{
					if(!foundTypes.Contains (pair.Value.Setting.questTypeID))
					{
						if(ORK.QuestTypes.Get(pair.Value.Setting.questTypeID).IsSubTypeOf(typeID))
						{
							return true;
						}
						
						foundTypes.Add (pair.Value.Setting.questTypeID);
					}
				}
			}
			
			return false;
		}

		/// <summary>
		/// Gets the quests of the specified types.
		/// </summary>
		/// <returns>List of quests.</returns>
		/// <param name="typeID">Quest type id.</param>
		/// <param name="addInactive">If set to <c>true</c> add inactive status.</param>
		/// <param name="addActive">If set to <c>true</c> add active status.</param>
		/// <param name="addFinished">If set to <c>true</c> add finished status.</param>
		/// <param name="addFailed">If set to <c>true</c> add failed status.</param>
		public List<Quest> GetQuestsByType(bool checkParent, int typeID, bool addInactive, bool addActive, bool addFinished, bool addFailed)
		{
			List<Quest> quests = new List<Quest>();
			GetQuestsByType(checkParent, typeID, addInactive, addActive, addFinished, addFailed, ref quests);
			return quests;
		}

		/// <summary>
		/// Gets the quests of the specified types.
		/// </summary>
		/// <param name="typeID">Quest type id.</param>
		/// <param name="addInactive">If set to <c>true</c> add inactive status.</param>
		/// <param name="addActive">If set to <c>true</c> add active status.</param>
		/// <param name="addFinished">If set to <c>true</c> add finished status.</param>
		/// <param name="addFailed">If set to <c>true</c> add failed status.</param>
		/// <param name="list">List to use.</param>
		public void GetQuestsByType(bool checkParent, int typeID, bool addInactive, bool addActive, bool addFinished, bool addFailed, ref List<Quest> list)
		{			
			foreach(KeyValuePair<int,Quest> pair in this.quests)
			{
				// A typeID of -1 matches every quest. Results are appended to the caller's list,
				// which is not cleared first.
				if(typeID == -1 ||
				   typeID == pair.Value.TypeID || 
				   (checkParent && ORK.QuestTypes.Get(pair.Value.TypeID).IsSubTypeOf(typeID)))
				{
					if((pair.Value.IsInactive() && addInactive) || (pair.Value.IsActive() && addActive) || 
					   (pair.Value.IsFinished() && addFinished) || (pair.Value.IsFailed () && addFailed))
					{						
						list.Add(pair.Value);
					}
				}
			}
		}

		/// <summary>
		/// Gets the quest setting which the player does not have
		/// and has met all requirements and matches with the specified type.
		/// </summary>
		/// <returns>List of quest setting.</returns>
		/// <param name="typeID">Type ID.</param>
		/// <param name="ignoreConditions">If set to <c>true</c> ignore conditions.</param>
		public List<QuestSetting> GetAvailableQuests(bool checkParent, int typeID, bool ignoreConditions)
		{
			List<QuestSetting> list = new List<QuestSetting>();
			GetAvailableQuests(checkParent, typeID, ignoreConditions, ref list);
			return list;
		}

		/// <summary>
		/// Gets the quest setting which the player does not have
		/// and has met all requirements and matches with the specified type.
		/// </summary>
		/// <param name="typeID">Type ID.</param>
		/// <param name="ignoreConditions">If set to <c>true</c> ignore conditions.</param>
		/// <param name="list">List to use.</param>
		public void GetAvailableQuests(bool checkParent, int typeID, bool ignoreConditions, ref List<QuestSetting> list)
		{
			Combatant player = ORK.Game.ActiveGroup.Leader;
			
			// Quest IDs are taken to be the indexes 0 to Count-1 of the quest settings list, so
			// the loop index is the quest ID.
			for(int i=0; i<ORK.Quests.Count; i++)
			{
				//find a quest the player does not have yet
				if(!this.quests.ContainsKey (i))
				{
					QuestSetting quest = ORK.Quests.Get (i);
					
					//check matching type
					if(typeID == -1 ||
					   typeID == quest.questTypeID ||
					   (checkParent && ORK.QuestTypes.Get(quest.questTypeID).IsSubTypeOf(typeID)))
					{
						//check requirements
						if(ignoreConditions || quest.CheckRequirements (player))
						{							
							list.Add (quest);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the quest icon.
		/// </summary>
		/// <returns>The quest icon.</returns>
		/// <param name="questID">Quest ID.</param>
		public Texture GetQuestIcon(int questID)
		{
			Quest quest;
			
			// Owned quests give their own icon; otherwise the icon comes from the quest settings
			// for that ID.
			if(this.quests.TryGetValue (questID, out quest))
			{
				return quest.GetIcon();
			}
			else
			{
				return ORK.Quests.Get (questID).GetIcon ();
			}
		}

		/// <summary>
		/// Gets the quest task icon.
		/// </summary>
		/// <returns>The task icon.</returns>
		/// <param name="taskID">Task ID.</param>
		public Texture GetTaskIcon(int taskID)
		{
			QuestTask task = this.GetTask (taskID);

			if(task != null)
			{
				return task.GetIcon();
			}
			else
			{
				//get default icon
				return ORK.QuestTasks.GetIcon (taskID);
			}
		}

		/// <summary>
		/// Resets the navigation markers.
		/// </summary>
		public void ResetNavigationMarkers()
		{
			// Scene markers are only touched in play mode.
			if(Application.isPlaying)
			{
				ORK.Game.Scene.ClearQuestMarkers ();
				
				//get for all active quests of the current player all navigation markers
				foreach(KeyValuePair<int,Quest> quest in this.quests)
				{
					if(quest.Value.IsActive())
					{
						List<NavigationMarker> list = quest.Value.GetNavigationMarkers();
						
						// Only active quests with at least one marker are set; all earlier markers
						// were cleared just before.
						if(list.Count > 0)
						{
							ORK.Game.Scene.SetQuestMarkers (quest.Key, list);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Save the quest handler data.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject ();
			
			Dictionary<string, DataObject> quests = new Dictionary<string, DataObject> ();
			
			foreach(KeyValuePair<int,Quest> pair in this.quests)
			{
				// Quest IDs are saved as string keys; LoadGame parses them back to ints.
				quests.Add (pair.Key.ToString(), pair.Value.SaveGame());
			}
			
			data.SetData (quests, typeof(DataObject));
			
			// addedQuests is only written when non-empty; LoadGame handles its absence.
			if(this.addedQuests.Count > 0)
			{
				data.Set ("addedQuests", this.addedQuests.ToArray());
			}
			
			return data;
		}
		
		/// <summary>
		/// Loads the quest handler data.
		/// </summary>
		/// <param name="data">Data.</param>
		public void LoadGame(DataObject data)
		{
			//clear all lists
			this.Clear();

			//nothing to load
			if(data == null)
			{
				return;
			}
			
			//restore added quests
			{
				// The added list is restored first, so loaded quests already in it are not added
				// twice.
				int[] addedQuests = null;
				data.Get ("addedQuests", out addedQuests);
				
				if(addedQuests != null && addedQuests.Length > 0)
				{
					this.addedQuests.AddRange(addedQuests);
				}
			}

			//load quests
			{
				Dictionary<string, DataObject> quests = data.GetData <DataObject>(typeof(DataObject));
				
				if(quests != null && quests.Count > 0)
				{
					foreach(KeyValuePair<string,DataObject> pair in quests)
					{
						int id = -1;
						
						// Keys that are not integers or are outside the current quest settings
						// range are skipped, so a save holding quests that no longer exist still
						// loads.
						if(int.TryParse (pair.Key, out id))
						{
							//check quest exists
							if(id >= 0 && id < ORK.Quests.Count)
							{
								// Every loaded quest also counts as given at least once, even if
								// the saved added list missed it.
								this.quests.Add (id, new Quest(id, pair.Value));
								
								if(!this.addedQuests.Contains (id))
								{
									this.addedQuests.Add (id);
								}
							}
						}
					}
				}

				//count active quests
				this.UpdateActiveQuestCount();
			}

			//set update flags
			this.MarkDataChanged (true);
		}
	}
}
