namespace MivoDor
{
	using System;
	using System.Collections.Generic;
	using Object = UnityEngine.Object;
	
	
	/// <summary>
	/// Handles logs.
	/// </summary>
	public class LogHandler : ISaveData
	{
		/// <summary>
		/// This event is invoked, when logs changed.
		/// </summary>
		public event Notify Changed
		{
			add
			{
				this.changedHandler += value;
			}
			remove
			{
				this.changedHandler -= value;
			}
		}
		/// <summary>
		/// Backing delegate for Changed; only FireChanged invokes it.
		/// </summary>
		private Notify changedHandler;		
		
		
		#region Members
		/// <summary>
		/// Dictionary with logs.
		/// </summary>
		private Dictionary<int, LogEntry> entries = 
			new Dictionary<int, LogEntry>();
		/// <summary>
		/// List with types.
		/// </summary>
		private List<int> logTypes = new List<int>();
		/// <summary>
		/// List with types with new content.
		/// </summary>
		private List<int> newLogTypes = new List<int>();
		
		/// <summary>
		/// List of logs per chapter that are added (first time).
		/// </summary>
		private List<int> addedLogs = new List<int>();
		
		/// <summary>
		/// True if the data has changed.
		/// </summary>
		private bool dataChanged = false;
		/// <summary>
		/// True if the variable has been changed.
		/// </summary>
		private bool markFireChanged = false;
		#endregion
		
		
		#region Functions
		/// <summary>
		/// Clears all logs.
		/// </summary>
		public void Clear()
		{
			this.entries.Clear();
			this.logTypes.Clear();
			this.newLogTypes.Clear();
			this.addedLogs.Clear();
			// dataChanged forces the type lists to rebuild on the next read, and true also queues
			// a Changed event.
			this.MarkDataChanged(true);
		}
		
		
		/// <summary>
		/// Call this method to fire changed event.
		/// The event will only be fired, if data has changed.
		/// Only use this method once per tick. Best at the end of MenuSystem.
		/// </summary>
		public void FireChanged()
		{
			// Several changes within one tick collapse into a single event. The flag is cleared
			// before invoking, so a handler that marks a change queues it for the next call.
			if (this.markFireChanged)
			{
				this.markFireChanged = false;
				
				if (this.changedHandler != null)
				{
					this.changedHandler();
				}
			}
		}
		/// <summary>
		/// Marks, that the log data has changed
		/// </summary>
		/// <param name="fireChanged">If set to <c>true</c> fire changed.</param>
		public void MarkDataChanged(bool fireChanged)
		{
			this.dataChanged = true;
			// Passing false also cancels a fire that was queued earlier and not yet sent.
			this.markFireChanged = fireChanged;
		}
		/// <summary>
		/// Checks if data has changed.
		/// </summary>
		public void CheckDataChanged()
		{
			// Queues the event for any change not yet applied to the lists, even one marked with
			// fireChanged false.
			if (this.dataChanged)
			{
				//fire changed, if data is changed.
				this.markFireChanged = true;
			}
		}
		/// <summary>
		/// Updates the logs types list.
		/// </summary>
		private void UpdateLists ()
		{
			// The type lists are a cache derived from entries. They are rebuilt from scratch so
			// that removed entries drop their types, and each type appears only once.
			this.logTypes.Clear();
			this.newLogTypes.Clear();
			
			//create list with types
			foreach (var entry in this.entries)
			{
				//add
				if (!this.logTypes.Contains(entry.Value.TypeID))
				{
					//add type.
					this.logTypes.Add(entry.Value.TypeID);
				}
				//new content
				if (entry.Value.IsNewContent && 
				    !this.newLogTypes.Contains(entry.Value.TypeID))
				{
					//add type.
					this.newLogTypes.Add(entry.Value.TypeID);
				}
			}
			
			// Reset after the rebuild; every reader checks this flag first.
			this.dataChanged = false;
		}
		
		
		/// <summary>
		/// Gets a value indicating whether this handler is empty.
		/// </summary>
		/// <value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>
		public bool IsEmpty
		{
			get
			{
				if (this.dataChanged)
				{
					//update
					this.UpdateLists();
				}
				
				// The count does not need the refresh, but calling it keeps the cache current.
				return this.entries.Count == 0;
			}
		}
		
		
		/// <summary>
		/// Checks, if the logTypes has new logs.
		/// </summary>
		/// <returns><c>true</c>, if new types was hased, <c>false</c> otherwise.</returns>
		/// <param name="checkParent">If set to <c>true</c> check parents.</param>
		/// <param name="types">A list of type IDs.</param>
		public bool HasNewTypes (bool checkParent, List<int> types)
		{
			if (this.dataChanged)
			{
				//update
				this.UpdateLists();
			}
			
			// If nothing is new anywhere, the per-type checks are skipped. Negative IDs in types
			// are ignored.
			if (this.newLogTypes.Count > 0)
			{
				for (var i = 0; i < types.Count; i++)
				{
					if (types[i] >= 0 &&
					    this.HasType(checkParent, types[i], true))
					{
						return true;
					}
				}
			}
			
			return false;
		}
		/// <summary>
		/// Gets, if the handler has any log of the given type.
		/// </summary>
		/// <param name="checkParent">If set to <c>true</c>, check parent types.</param>
		/// <param name="typeID">A type ID.</param>
		/// <param name="checkNewContent">If set to <c>true</c> check only types with new content.</param>
		/// <returns><c>true</c>, if the type was hased, <c>false</c> otherwise.</returns>
		public bool HasType(bool checkParent, int typeID, bool checkNewContent)
		{
			if (this.dataChanged)
			{
				//update
				this.UpdateLists();
			}

			return this.CheckLogType(checkParent, typeID,
				(checkNewContent ? this.newLogTypes : this.logTypes));
		}
		/// <summary>
		/// Checks a log type.
		/// </summary>
		/// <returns><c>true</c>, if log type has type, <c>false</c> otherwise.</returns>
		/// <param name="checkParent">If set to <c>true</c> check parent types.</param>
		/// <param name="typeID">Type ID.</param>
		/// <param name="list">List of types.</param>
		private bool CheckLogType(bool checkParent, int typeID, List<int> list)
		{
			// Types already tested against typeID are remembered, so each type's parent chain is
			// looked up only once per call.
			var parents = new List<int>();
			
			for (var i = 0; i < list.Count; i++)
			{
				//check
				if (list[i] == typeID)
				{
					return true;
				}
				else if (checkParent)
				{
					if (!parents.Contains(list[i]))
					{
						//check parent
						if (ORK.LogTypes.Get(list[i]).
						    IsSubTypeOf(typeID))
						{
							return true;
						}
						
						//add to list
						parents.Add(list[i]);
					}
				}
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Gets the types, which the handler owns.
		/// </summary>
		/// <returns>List of type IDs.</returns>
		/// <param name="parentType">If set to >= 0, only get types that are a sub type of the underlying type.</param>
		public List<int> GetTypes(int parentType)
		{
			if (this.dataChanged)
			{
				//update
				this.UpdateLists();
			}
			
			//get list
			var list = new List<int>();
			for (var i = 0; i < this.logTypes.Count; i++)
			{
				// AddTypeToList applies the parentType filter; the list starts empty on each call.
				ORK.LogTypes.Get(this.logTypes[i]).AddTypeToList(parentType, ref list);
			}
			
			return list;
		}
		
		
		/// <summary>
		/// Checks the entry exists.
		/// Note that there is no entry for log without text at all.
		/// </summary>
		/// <returns>The entry.</returns>
		/// <param name="logID">A log ID.</param>
		private LogEntry CheckAddEntry (int logID)
		{
			// Entries are created lazily, and a log without an entry counts as unknown.
			if (!this.entries.ContainsKey(logID))
			{
				//add log
				var logEntry = new LogEntry(logID);
				
				//add
				this.entries.Add(logID, logEntry);
				
				//mark adding
				if (this.addedLogs.Contains(logID))
				{
					//structure reset
					MarkNewContent.
						Logs.MarkEachAdd(logEntry);
				}
				else
				{
					//first time
					this.addedLogs.Add(logID);
					// An ID stays in addedLogs after Forget or ForgetText. Learning that log again
					// later takes the MarkEachAdd branch instead of this one.
					MarkNewContent.
						Logs.MarkFirstAdd(logEntry);
				}
				
				return logEntry;
			}
			
			return this.entries[logID];
		}
		
		
		/// <summary>
		/// Learn the specified log.
		/// </summary>
		/// <param name="logID">A log ID.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void Learn(int logID, bool showConsole)
		{
			//add log entry
			var entry = this.CheckAddEntry(logID);
			
			//learn all texts.
			if (entry.LearnAllTexts())
			{
				//mark change
				MarkNewContent.
					Logs.MarkEachChange(entry);
			}
			
			//Console
			if (showConsole && ORK.ConsoleSettings.displayLearning)
			{
				// Log-specific console settings replace the global learning message.
				var log = ORK.Logs.Get(logID);
				if (log.ownConsoleLearning)
				{
					//log settings
					log.consoleLearning.PrintLearnRange(
						ORK.Game.ActiveGroup.Leader, log);
				}
				else
				{
					//global settings
					ORK.ConsoleSettings.learnLog.PrintLearnRange(
						ORK.Game.ActiveGroup.Leader, log);
				}
			}
			
			// The change is marked even when nothing new was learned.
			this.MarkDataChanged(true);
		}
		/// <summary>
		/// Forget the specified log.
		/// </summary>
		/// <param name="logID">A log ID.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void Forget(int logID, bool showConsole)
		{
			// Removes all learned texts of the log at once. addedLogs keeps the ID.
			if (this.entries.ContainsKey(logID))
			{
				//remove
				this.entries.Remove(logID);
				
				//Console
				if (showConsole && ORK.ConsoleSettings.displayForgetting)
				{
					var log = ORK.Logs.Get(logID);
					if (log.ownConsoleForgetting)
					{
						//log settings
						log.consoleForgetting.PrintForgetRange(
							ORK.Game.ActiveGroup.Leader, log);
					}
					else
					{
						//global settings
						ORK.ConsoleSettings.forgetLog.PrintForgetRange(
							ORK.Game.ActiveGroup.Leader, log);
					}
				}
				
				this.MarkDataChanged(true);
			}
		}
		
		/// <summary>
		/// Checks, if the handler knows this log.
		/// </summary>
		/// <returns><c>true</c>, if the log is known, <c>false</c> otherwise.</returns>
		/// <param name="logID">A log ID.</param>
		/// <param name="complete">If set to <c>true</c> requires all texts to be known.</param>
		public bool Knows(int logID, bool complete)
		{
			// With complete false, only an entry is needed. With true, every text must also be
			// known.
			return this.entries.ContainsKey(logID) &&
				(!complete || this.entries[logID].Complete);
		}
		/// <summary>
		/// Checks if the handler has any logs.
		/// </summary>
		/// <returns><c>true</c>, if  logs was hased, <c>false</c> otherwise.</returns>
		public bool HasLogs()
		{
			return this.entries.Count > 0;
		}
		/// <summary>
		/// Gets the logs by the type.
		/// </summary>
		/// <param name="checkParent">If set to <c>true</c> check parent types.</param>
		/// <param name="typeID">A log type ID.</param>
		/// <param name="list">The result list.</param>
		public void GetLogsByType (bool checkParent, int typeID, ref List<LogEntry> list)
		{
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			
			foreach (var entry in this.entries)
			{
				// A negative typeID matches every entry. The list is not cleared, so results
				// accumulate and duplicates are skipped.
				if ((typeID < 0 || 
				     entry.Value.TypeID == typeID ||
				     (checkParent && ORK.LogTypes.Get(entry.Value.TypeID).
				      IsSubTypeOf(typeID))) &&
				    !list.Contains(entry.Value))
				{
					//add log, if type matches.
					list.Add(entry.Value);
				}
			}
		}
		
		/// <summary>
		/// Gets the title of a log.
		/// </summary>
		/// <returns>The log title.</returns>
		/// <param name="logID">A log ID.</param>
		public string GetLogTitle (int logID)
		{
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			
			var log = ORK.Logs.Get(logID);
			// Without an entry, the base name is returned. Otherwise each known text may override
			// it in turn, so the last text applied wins.
			var title = log.GetBaseName();
			
			if (this.entries.ContainsKey(logID))
			{
				var entry = this.entries[logID];
				var texts = ORK.LogTexts.GetLogTexts(logID);
				
				// invertTextOrder reverses the pass, so the first text in the configured list has
				// the final say.
				if (entry.Settings.invertTextOrder)
				{
					for (var i = texts.Count - 1; i >= 0; i--)
					{
						if (entry.texts.Contains(texts[i]))
						{
							ORK.LogTexts.Get(texts[i]).GetTitle(ref title);
						}
					}
				}
				else
				{
					for (var i = 0; i < texts.Count; i++)
					{
						if (entry.texts.Contains(texts[i]))
						{
							ORK.LogTexts.Get(texts[i]).GetTitle(ref title);
						}
					}
				}
			}
			
			return title;
		}
		/// <summary>
		/// Gets the content of a log.
		/// </summary>
		/// <param name="logID">A log ID.</param>
		/// <param name="title">The log title.</param>
		/// <param name="content">The content.</param>
		public void GetLogContent (int logID, ref string title, ref string content)
		{
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			
			if (this.entries.ContainsKey(logID))
			{
				var entry = this.entries[logID];
				// title and content are only written when the log is known; otherwise the caller's
				// values stay.
				title = entry.Settings.GetBaseName();
				var texts = ORK.LogTexts.GetLogTexts(logID);
				
				if (entry.Settings.invertTextOrder)
				{
					for (var i = texts.Count - 1; i >= 0; i--)
					{
						if (entry.texts.Contains(texts[i]))
						{
							ORK.LogTexts.Get(texts[i]).GetContent(ref title, ref content);
						}
					}
				}
				else
				{
					for (var i = 0; i < texts.Count; i++)
					{
						if (entry.texts.Contains(texts[i]))
						{
							ORK.LogTexts.Get(texts[i]).GetContent(ref title, ref content);
						}
					}
				}
			}
		}
		/// <summary>
		/// Gets the portrait.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="logID">A log ID.</param>
		/// <param name="portraitTypeID">A portrait type ID.</param>
		public IPortrait GetLogPortrait (int logID, int portraitTypeID)
		{
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			
			// Stays null when the log is unknown and its settings have no portrait. A text's
			// portrait only replaces the current one when it is not null.
			IPortrait log = null;
			
			if (this.entries.ContainsKey(logID))
			{
				var entry = this.entries[logID];
				log = entry.Settings.GetPortrait(portraitTypeID);
				var texts = ORK.LogTexts.GetLogTexts(logID);
				
				if (entry.Settings.invertTextOrder)
				{
					for (var i = texts.Count - 1; i >= 0; i--)
					{
						if (entry.texts.Contains(texts[i]))
						{
							var portrait = ORK.LogTexts.Get(texts[i]).GetPortrait(portraitTypeID);
							if (portrait != null)
							{
								log = portrait;
							}
						}
					}
				}
				else
				{
					for (var i = 0; i < texts.Count; i++)
					{
						if (entry.texts.Contains(texts[i]))
						{
							var portrait = ORK.LogTexts.Get(texts[i]).GetPortrait(portraitTypeID);
							if (portrait != null)
							{
								log = portrait;
							}
						}
					}
				}
			}
			
			return log;
		}
		
		/// <summary>
		/// Learns the log text.
		/// </summary>
		/// <param name="logTextID">The log text ID.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void LearnText (int logTextID, bool showConsole)
		{
			var text = ORK.LogTexts.Get(logTextID);
			
			//add log entry
			var entry = this.CheckAddEntry(text.logID);
			
			// Learning a text that is already known does nothing: no console output and no change
			// mark.
			if (!entry.texts.Contains(logTextID))
			{
				//add text
				entry.texts.Add(logTextID);
				
				//mark change
				MarkNewContent.
					Logs.MarkEachChange(entry);
				
				//Console
				if (showConsole && ORK.ConsoleSettings.displayLearning)
				{
					if (text.ownConsoleLearning)
					{
						//log settings
						text.consoleLearning.PrintLearnRange(
							ORK.Game.ActiveGroup.Leader, ORK.Logs.Get(text.logID));
					}
					else
					{
						//global settings
						ORK.ConsoleSettings.learnLogUpdate.PrintLearnRange(
							ORK.Game.ActiveGroup.Leader, ORK.Logs.Get(text.logID));
					}
				}
				
				this.MarkDataChanged(true);
			}
		}
		/// <summary>
		/// Forgets the log text.
		/// </summary>
		/// <param name="logTextID">The log text ID.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void ForgetText (int logTextID, bool showConsole)
		{
			var text = ORK.LogTexts.Get(logTextID);
			if (this.entries.ContainsKey(text.logID))
			{
				var entry = this.entries[text.logID];
				if (entry.texts.Contains(logTextID))
				{
					//remove
					entry.texts.Remove(logTextID);
					// Removing the last text drops the whole entry, so Knows returns false
					// afterwards.
					if (entry.texts.Count == 0)
					{
						this.entries.Remove(text.logID);
					}
					
					//Console
					if (showConsole && ORK.ConsoleSettings.displayForgetting)
					{
						if (text.ownConsoleForgetting)
						{
							//log settings
							text.consoleForgetting.PrintForgetRange(
								ORK.Game.ActiveGroup.Leader, ORK.Logs.Get(text.logID));
						}
						else
						{
							//global settings
							ORK.ConsoleSettings.forgetLogUpdate.PrintForgetRange(
								ORK.Game.ActiveGroup.Leader, ORK.Logs.Get(text.logID));
						}
					}
					
					this.MarkDataChanged(true);
				}
			}
		}
		/// <summary>
		/// Forgets all texts.
		/// </summary>
		public void ForgetAllTexts()
		{
			// This also empties addedLogs, so any later learning is marked as a first add again.
			this.Clear();
		}
		/// <summary>
		/// Checks, if the log text is known.
		/// </summary>
		/// <returns><c>true</c>, if the text is known, <c>false</c> otherwise.</returns>
		/// <param name="logTextID">A log text ID.</param>
		public bool KnowsText (int logTextID)
		{
			var text = ORK.LogTexts.Get(logTextID);
			return this.entries.ContainsKey(text.logID) &&
				this.entries[text.logID].texts.Contains(logTextID);
		}
		#endregion

		#region GameData
		/// <summary>
		/// Saves all settings.
		/// </summary>
		/// <returns>The data.</returns>
		public DataObject SaveGame ()
		{
			var settingsData = new DataObject();
			
			//save logs
			settingsData.Set("addedLogs", this.addedLogs.ToArray());
			
			// Keys are log IDs written as strings. LoadGame parses them back and skips any that
			// fail.
			var logData = new Dictionary<string, DataObject>();
			
			foreach (var entry in this.entries)
			{
				//add
				logData.Add(entry.Key.ToString(), entry.Value.SaveGame());
			}
			
			//set
			settingsData.SetData(logData, typeof(DataObject));
			
			return settingsData;
		}
		/// <summary>
		/// Loads the settings.
		/// </summary>
		/// <param name="data">The data.</param>
		public void LoadGame(DataObject data)
		{
			//clear
			this.Clear();
			
			if (data != null)
			{
				//added IDs
				var Ids = default(int[]);
				// IDs outside the current log count are dropped.
				data.Get("addedLogs", out Ids);
				if (Ids != null && Ids.Length != 0)
				{
					for (var i = 0; i < Ids.Length; i++)
					{
						if (Ids[i] >= 0 && Ids[i] < ORK.Logs.Count)
						{
							this.addedLogs.Add(Ids[i]);
						}
					}
				}
				
				//load logs
				var logData = data.GetData<DataObject>(typeof(DataObject));
				if (logData != null && logData.Count > 0)
				{
					foreach (var entry in logData)
					{
						var logID = -1;
						if (int.TryParse(entry.Key, out logID))
						{
							if (logID >= 0 && logID < ORK.Logs.Count)
							{
								// Clear ran first, so Add only meets a duplicate key if two keys
								// parse to the same ID, for example "1" and "01".
								this.entries.Add(logID, new LogEntry(logID, entry.Value));

								//mark added
								if (!this.addedLogs.Contains(logID))
								{
									this.addedLogs.Add(logID);
								}
							}
						}
					}
				}
				else
				{
					//old data
					var oldIds = default(int[]);
					// Used when no entries are stored: a flat array of text IDs is grouped into
					// entries by each text's log ID. These entries are not recorded in addedLogs.
					data.Get("logTexts", out oldIds);
					if (oldIds != null && oldIds.Length != 0)
					{
						for (var i = 0; i < oldIds.Length; i++)
						{
							if (oldIds[i] >= 0 && oldIds[i] < ORK.LogTexts.Count)
							{
								var logText = ORK.LogTexts.Get(oldIds[i]);
								if (!this.entries.ContainsKey(logText.logID))
								{
									//load log
									this.entries.Add(logText.logID, 
									                 new LogEntry(logText.logID));
								}
								
								//add
								if (!this.entries[logText.logID].texts.Contains(oldIds[i]))
								{
									this.entries[logText.logID].texts.Add(oldIds[i]);
								}
							}
						}
					}
				}
				
				//mark for update
				this.MarkDataChanged(true);
			}
		}
		#endregion
	}
}
