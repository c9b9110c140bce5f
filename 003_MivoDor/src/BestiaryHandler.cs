using System;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Bestiary handler.
	/// </summary>
	public class BestiaryHandler : ISaveData
	{
		#region Members
		//general
		private BestiarySettings settings;
		public BestiarySettings Settings { get { return this.settings; } }

		//events
		private Notify changedHandler;
		/// <summary>
		/// Handlers run only from FireChanged, not at the moment the data changes.
		/// </summary>
		public event Notify Changed
		{
			add { this.changedHandler += value; }
			remove { this.changedHandler -= value; }
		}

		// information
		private Dictionary<string, BestiaryEntry> information = new Dictionary<string, BestiaryEntry>();

		/// <summary>
		/// Creates a new bestiary handler.
		/// </summary>
		public BestiaryHandler()
		{
			// Clear also loads the settings, which CreateKey and every add path read.
			this.Clear();
		}

		// general
		/// <summary>
		/// Clears the bestiary data.
		/// </summary>
		public void Clear()
		{
			// settings
			this.SetSettings();

			// information
			this.information.Clear();

			// areas
			this.areas.Clear();
			this.areaTypes.Clear();

			// combatants
			this.combatantTypes.Clear();

			// new
			this.newAreas.Clear();
			// The derived lists are emptied too. The MarkDataChanged call below makes the next
			// query rebuild them from information and the next FireChanged raise Changed.
			this.newAreaTypes.Clear();
			this.newCombatantTypes.Clear();

			//data
			this.MarkDataChanged(true);
		}
		/// <summary>
		/// Sets the settings from the ORK settings.
		/// </summary>
		public void SetSettings()
		{
			this.settings = ORK.GameSettings.bestiary;
		}

		/// <summary>
		/// Gets a value indicating whether this a battle AI uses bestiary.
		/// </summary>
		/// <value><c>true</c> if use in battle AI; otherwise, <c>false</c>.</value>
		public bool UseInBattleAI
		{
			get
			{
				// Both flags must be set; with useBestiary off, battle AI use stays off whatever
				// useInBattleAI says.
				return this.settings.useBestiary && this.settings.useInBattleAI;
			}
		}

		/// <summary>
		/// Gets a value indicating whether bestiary is empty.
		/// </summary>
		/// <value><c>true</c> if is empty; otherwise, <c>false</c>.</value>
		public bool IsEmpty
		{
			get { return this.information.Count == 0; }
		}
		/// <summary>
		/// Gets the count of entries.
		/// </summary>
		/// <value>The count.</value>
		public int Count
		{
			get { return this.information.Count; }
		}

		/// <summary>
		/// Data has changed and needs update
		/// </summary>
		private bool dataChanged = false;
		/// <summary>
		/// dataChanged means the derived lists are stale and will be rebuilt on the next query.
		/// markFireChanged means Changed should be raised on the next FireChanged. UpdateLists
		/// clears the first and FireChanged clears the second, each on its own.
		/// </summary>
		private bool markFireChanged = false;
		/// <summary>
		/// Fires the bestiary changed event.
		/// </summary>
		public void FireChanged()
		{
			// The flag is cleared before the handlers run. A handler that marks data changed again
			// therefore schedules a new event instead of having its request wiped.
			if (this.markFireChanged)
			{
				this.markFireChanged = false;

				// event
				if (this.changedHandler != null)
				{
					this.changedHandler();
				}
			}
		}
		/// <summary>
		/// Marks the data as changed and sets if the changed event will be fired.
		/// </summary>
		public void MarkDataChanged(bool fireChanged)
		{
			this.dataChanged = true;
			// Passing false also cancels an event that was requested but not yet fired.
			this.markFireChanged = fireChanged;
		}
		/// <summary>
		/// Check if data has changed and marks the fire changed bool
		/// </summary>
		public void CheckDataChanged()
		{
			// Requests the event only while the lists are still stale, that is, before any query
			// has rebuilt them.
			if (this.dataChanged)
			{
				this.markFireChanged = true;
			}
		}
		#endregion
		#region Information / Settings

		/// <summary>
		/// Creates a key
		/// </summary>
		/// <param name="combatantID">Combatant ID.</param>
		/// <param name="classID">Class ID.</param>
		/// <param name="level">Combatant level.</param>
		/// <param name="classLevel">Class level.</param>
		private string CreateKey(int combatantID, int classID, int level, int classLevel)
		{
			// With separation, combatant 3, class 1, level 5 and class level 2 give "3-1-5-2".
			// Without it the key is "3", so all classes and levels of a combatant share one entry.
			// Both overloads must build the same format, or lookups by ID and by combatant would
			// miss each other's entries.
			if (this.settings.separation)
			{
				return combatantID + "-" + classID + "-" + level + "-" + classLevel;
			}
			else
			{
				return combatantID.ToString();
			}
		}
		/// <summary>
		/// Creates a key
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		private string CreateKey(Combatant combatant)
		{
			if (this.settings.separation)
			{
				// Uses the combatant's current class and levels, so with separation on the same
				// combatant maps to a different entry after a level change.
				return combatant.ID + "-" + combatant.Class.ID + "-" + combatant.Status.Level + "-" + combatant.Class.Level;
			}
			else
			{
				return combatant.ID.ToString();
			}
		}
		#endregion
		#region Get 

		#region Lists

		//lists
		private List<int> areas = new List<int>();
		private List<int> areaTypes = new List<int>();
		private List<int> combatantTypes = new List<int>();

		//new
		private List<int> newAreas = new List<int>();
		private List<int> newAreaTypes = new List<int>();
		private List<int> newCombatantTypes = new List<int>();

		/// <summary>
		/// Update current information lists.
		/// </summary>
		private void UpdateLists()
		{
			this.areas.Clear();
			this.areaTypes.Clear();
			this.combatantTypes.Clear();

			this.newAreas.Clear();
			this.newAreaTypes.Clear();
			this.newCombatantTypes.Clear();

			// Rebuilds the distinct areas, area types and combatant types from all entries, plus
			// the subsets that count as new content.
			foreach (var pair in this.information)
			{
				//combatant types
				var typeID = pair.Value.TypeID;
				if (!this.combatantTypes.Contains(typeID))
				{
					this.combatantTypes.Add(typeID);
				}
				// A combatant type counts as new only while the entry is new content and its
				// statusChanged flag is set.
				if (pair.Value.IsNewContent
					&& pair.Value.statusChanged
					&& !this.newCombatantTypes.Contains(typeID))
				{
					this.newCombatantTypes.Add(typeID);
				}
				//areas
				for (int i = 0; i < pair.Value.areaIDs.Count; i++)
				{
					if (!this.areas.Contains(pair.Value.areaIDs[i]))
					{
						this.areas.Add(pair.Value.areaIDs[i]);
						// An area's type is looked up only the first time the area is seen, since
						// the same area always gives the same type.
						var area = ORK.Areas.Get(pair.Value.areaIDs[i]);
						if (!this.areaTypes.Contains(area.typeID))
						{
							this.areaTypes.Add(area.typeID);
						}
					}
				}
				//new content
				for (int i = 0; i < pair.Value.newAreaIDs.Count; i++)
				{
					// Only entries still flagged as new content contribute their new areas.
					if (pair.Value.IsNewContent
						&& !this.newAreas.Contains(pair.Value.newAreaIDs[i]))
					{
						this.newAreas.Add(pair.Value.newAreaIDs[i]);
						var area = ORK.Areas.Get(pair.Value.newAreaIDs[i]);
						if (!this.newAreaTypes.Contains(area.typeID))
						{
							this.newAreaTypes.Add(area.typeID);
						}
					}
				}
			}
			// markFireChanged is left as it is; a rebuild neither raises nor cancels the event.
			this.dataChanged = false;
		}
		/// <summary>
		/// Determines whether this bestiary has new information for the types.
		/// </summary>
		/// <param name="types">Types.</param>
		public bool HasNewAreaTypes(bool checkParent, List<int> types)
		{
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			// With no new area types at all, no requested type can match, so the per-type checks
			// are skipped.
			if (this.newAreaTypes.Count > 0)
			{
				int i;

				for (i = 0; i < types.Count; i++)
				{
					// Negative type IDs in the request are ignored.
					if (types[i] >= 0 && this.HasAreaType(checkParent, types[i], true))
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Determines whether this bestiary has new information for the types.
		/// </summary>
		/// <param name="types">Types.</param>
		public bool HasNewCombatantTypes(bool checkParent, List<int> types)
		{
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			if (this.newCombatantTypes.Count > 0)
			{
				int i;

				for (i = 0; i < types.Count; i++)
				{
					if (types[i] >= 0 && this.HasCombatantType(checkParent, types[i], true))
					{
						return true;
					}
				}
			}
			return false;
		}
		#endregion
		#region Get Entry

		/// <summary>
		/// Gets the entry for the specified search key.
		/// </summary>
		/// <param name="combatantID">Combatant ID to search</param>
		/// <param name="classID">Class ID to search</param>
		/// <param name="level">Combatant level to search</param>
		/// <param name="classLevel">Class level to search</param>
		/// <returns>The entry.</returns>
		public BestiaryEntry GetEntry(
			int combatantID,
			int classID,
			int level,
			int classLevel)
		{
			return this.GetEntry(this.CreateKey(combatantID, classID, level, classLevel));
		}
		/// <summary>
		/// Gets the entry for the specified combatant.
		/// </summary>
		/// <returns>The entry.</returns>
		/// <param name="combatant">Combatant.</param>
		public BestiaryEntry GetEntry(Combatant combatant)
		{
			return this.GetEntry(this.CreateKey(combatant));
		}
		/// <summary>
		/// Gets the entry for the specified search key.
		/// </summary>
		/// <returns>The entry.</returns>
		/// <param name="key">Key.</param>
		private BestiaryEntry GetEntry(string key)
		{
			// Unknown keys give null, so callers must check.
			if (this.information.ContainsKey(key))
			{
				return this.information[key];
			}
			return null;
		}

		#endregion
		#region Get Area

		/// <summary>
		/// Gets all entries for the specified area.
		/// </summary>
		/// <returns>The entries by area.</returns>
		/// <param name="areaID">Area ID.</param>
		public List<BestiaryEntry> GetEntriesByArea(int areaID)
		{
			var list = new List<BestiaryEntry>();
			this.GetEntriesByArea(areaID, ref list);
			return list;
		}
		/// <summary>
		/// Gets all entries for the specified area.
		/// </summary>
		/// <param name="areaID">Area ID.</param>
		/// <param name="list">List.</param>
		public void GetEntriesByArea(int areaID, ref List<BestiaryEntry> list)
		{
			//check list
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			// An areaID of -1 means every area. The areas list rejects early any area that no
			// entry has. Results are appended to list, which is not cleared first.
			if (areaID == -1 || this.areas.Contains(areaID))
			{
				//entries
				foreach (var d in this.information)
				{
					if (areaID == -1 || d.Value.areaIDs.Contains(areaID))
					{
						list.Add(d.Value);																							
					}
				}
			}
		}

		/// <summary>
		/// Gets all entries by the specified type.
		/// </summary>
		/// <returns>The entries by combatant type.</returns>
		/// <param name="checkParent">Set flase to only check this type.</param>
		/// <param name="typeID">Type ID.</param>
		public List<BestiaryEntry> GetEntriesByType(bool checkParent, int typeID)
		{
			//return
			var list = new List<BestiaryEntry>();

			this.GetEntriesByType(checkParent, typeID, ref list);

			//return list
			return list;
		}
		/// <summary>
		/// Gets all entries by the specified type.
		/// </summary>
		/// <param name="checkParent">Set flase to only check this type.</param>
		/// <param name="typeID">Type ID.</param>
		/// <param name="list">List.</param>
		public void GetEntriesByType(bool checkParent, int typeID, ref List<BestiaryEntry> list)
		{
			//check list
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			//find entries
			if (typeID == -1 || checkParent || this.combatantTypes.Contains(typeID))
			{
				foreach (var d in this.information)
				{
					if (typeID == -1
						|| typeID == d.Value.TypeID
						|| (checkParent && ORK.CombatantTypes.Get(d.Value.TypeID).IsSubTypeOf(typeID)))
					{
						list.Add(d.Value);
					}
				}
			}
		}

		/// <summary>
		/// Gets the combatant types.
		/// </summary>
		/// <returns>The combatant types.</returns>
		/// <param name="parentType">Parent type.</param>
		public List<int> GetCombatantTypes(int parentType)
		{
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			var list = new List<int>();
			for (int i = 0; i < this.combatantTypes.Count; i++)
			{
				ORK.CombatantTypes.Get(this.combatantTypes[i]).AddTypeToList(parentType, ref list);
			}
			return list;
		}
		/// <summary>
		/// Determines whether the type has an entry
		/// </summary>
		/// <param name="checkParent">.</param>
		/// <param name="typeID">Type.</param>
		/// <param name="checkNewContent">.</param>
		public bool HasCombatantType(bool checkParent, int typeID, bool checkNewContent)
		{
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			return this.CheckCombatantType(checkParent, typeID, checkNewContent ? this.newCombatantTypes : this.combatantTypes);
		}
		/// <summary>
		/// Determines whether the type has an entry
		/// </summary>
		/// <param name="checkParent">.</param>
		/// <param name="typeID">Type.</param>
		/// <param name="list">List.</param>
		public bool CheckCombatantType(bool checkParent, int typeID, List<int> list)
		{
			// types remembers the type IDs already tested with IsSubTypeOf, so a type listed twice
			// is looked up once. An exact match returns before any subtype test.
			var types = new List<int>();
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i] == typeID)
				{
					return true;
				}
				if (checkParent)
				{
					if (!types.Contains(list[i]))
					{
						if (ORK.CombatantTypes.Get(list[i]).IsSubTypeOf(typeID))
						{
							return true;
						}
						types.Add(list[i]);
					}
				}
			}
			return false;
		}
		#endregion
		#region Get Area
		/// <summary>
		/// Adds the area.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="area">Area.</param>
		private void AddArea(string key, int area)
		{
			// Areas are added only to an existing entry. For an unknown key nothing is stored, but
			// the data is still marked changed.
			if (this.information.ContainsKey(key))
			{
				if (!this.information[key].areaIDs.Contains(area))
				{
					this.information[key].areaIDs.Add(area);
					// The area also goes to newAreaIDs, which UpdateLists reads to build the
					// new-area lists.
					this.information[key].newAreaIDs.Add(area);

					//mark new conent
					MarkNewContent.Bestiary.MarkEachAdd(this.information[key]);
				}
			}
			//data
			this.MarkDataChanged(true);
		}

		#region Areas

		/// <summary>
		/// Gets the area types.
		/// </summary>
		/// <returns>The area types.</returns>
		/// <param name="parentType">Parent type.</param>
		public List<int> GetAreaTypes(int parentType)
		{
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			var list = new List<int>();
			for (int i = 0; i < this.areaTypes.Count; i++)
			{
				ORK.AreaTypes.Get(this.areaTypes[i]).AddTypeToList(parentType, ref list);
			}
			return list;
		}
		/// <summary>
		/// Determines whether the type has an entry
		/// </summary>
		/// <param name="checkParent">.</param>
		/// <param name="typeID">Type.</param>
		/// <param name="checkNewContent">.</param>
		public bool HasAreaType(bool checkParent, int typeID, bool checkNewContent)
		{
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			return this.CheckAreaType(checkParent, typeID, checkNewContent ? this.newAreaTypes : this.areaTypes);
		}
		/// <summary>
		/// Determines whether the type has an entry
		/// </summary>
		/// <param name="checkParent">.</param>
		/// <param name="typeID">Type.</param>
		/// <param name="list">List.</param>
		private bool CheckAreaType(bool checkParent, int typeID, List<int> list)
		{
			// Same pattern as CheckCombatantType, applied to area types.
			var types = new List<int>();
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i] == typeID)
				{
					return true;
				}
				if (checkParent)
				{
					if (!types.Contains(list[i]))
					{
						if (ORK.AreaTypes.Get(list[i]).IsSubTypeOf(typeID))
						{
							return true;
						}
						types.Add(list[i]);
					}
				}
			}
			return false;
		}
		#endregion
		#region Areas
		/// <summary>
		/// Gets all areas.
		/// </summary>
		/// <returns>The areas.</returns>
		public List<int> GetAreas()
		{
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			// Returns a copy, so callers cannot alter the cached list.
			return new List<int>(this.areas);
		}
		/// <summary>
		/// Gets all areas by the specified type.
		/// </summary>
		/// <returns>The areas by type.</returns>
		/// <param name="checkParent">Set flase to only check this type.</param>
		/// <param name="typeID">Type ID.</param>
		public List<Area> GetAreasByType(bool checkParent, int typeID)
		{
			var list = new List<Area>();
			this.GetAreasByType(checkParent, typeID, ref list);
			return list;
		}
		/// <summary>
		/// Gets all areas by the specified type.
		/// </summary>
		/// <param name="checkParent">Set flase to only check this type.</param>
		/// <param name="typeID">Type ID.</param>
		/// <param name="list">List.</param>
		public void GetAreasByType(bool checkParent, int typeID, ref List<Area> list)
		{
			//check list
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			//find entries
			if (typeID == -1 || checkParent || this.areaTypes.Contains(typeID))
			{
				for (int i = 0; i < this.areas.Count; i++)
				{
					// Each area ID is resolved through ORK.Areas; the result holds Area objects,
					// not IDs.
					var a = ORK.Areas.Get(this.areas[i]);
					if (typeID == -1
						|| a.typeID == typeID
						|| (checkParent && ORK.AreaTypes.Get(a.typeID).IsSubTypeOf(typeID)))
					{
						list.Add(a);
					}
				}
			}
		}

		/// <summary>
		/// Determines whether this instance has status new an entry.
		/// </summary>
		/// <returns><c>true</c> if this instance has a new area; otherwise, <c>false</c>.</returns>
		/// <param name="areaID">Area ID.</param>
		public bool HasNewArea(int areaID)
		{
			if (this.dataChanged)
			{
				this.UpdateLists();
			}
			for (int i = 0; i < this.newAreas.Count; i++)
			{
				if (this.newAreas[i] == areaID)
				{
					return true;
				}
			}
			return false;
		}
		#endregion
		#endregion
		#endregion
		#region Get Status
		/// <summary>
		/// Determines whether this combatant with the specified class and levels has a bestiary entry.
		/// </summary>
		/// <returns><c>true</c> if this instance is known the specified combatantID classID level classLevel; otherwise, <c>false</c>.</returns>
		/// <param name="combatantID">Combatant ID.</param>
		/// <param name="classID">Class ID.</param>
		/// <param name="level">Level.</param>
		/// <param name="classLevel">Class level.</param>
		public bool IsKnown(int combatantID, int classID, int level, int classLevel)
		{
			return this.IsKnown(this.CreateKey(combatantID, classID, level, classLevel));
		}
		/// <summary>
		/// Determines whether this instance is known the specified combatant.
		/// </summary>
		/// <returns><c>true</c> if this instance is known the specified combatant; otherwise, <c>false</c>.</returns>
		/// <param name="combatant">Combatant.</param>
		public bool IsKnown(Combatant combatant)
		{
			return this.IsKnown(this.CreateKey(combatant));
		}
		/// <summary>
		/// Determines whether this instance is known by the specified key.
		/// </summary>
		/// <returns><c>true</c> if this instance is known the specified key; otherwise, <c>false</c>.</returns>
		/// <param name="key">Key.</param>
		private bool IsKnown(string key)
		{
			return this.information.ContainsKey(key);
		}

		/// <summary>
		/// Determines whether this combatant with the specified class and levels has a complete bestiary entry.
		/// </summary>
		/// <returns><c>true</c> if this instance is complete the specified combatantID classID level classLevel; otherwise, <c>false</c>.</returns>
		/// <param name="combatantID">Combatant ID.</param>
		/// <param name="classID">Class ID.</param>
		/// <param name="level">Level.</param>
		/// <param name="classLevel">Class level.</param>
		public bool IsComplete(int combatantID, int classID, int level, int classLevel)
		{
			return this.IsComplete(this.CreateKey(combatantID, classID, level, classLevel));
		}
		/// <summary>
		/// Determines whether this instance is complete the specified combatant.
		/// </summary>
		/// <returns><c>true</c> if this instance is complete the specified combatant; otherwise, <c>false</c>.</returns>
		/// <param name="combatant">Combatant.</param>
		public bool IsComplete(Combatant combatant)
		{
			return this.IsComplete(this.CreateKey(combatant));
		}
		/// <summary>
		/// Determines whether this instance is complete with the specified key.
		/// </summary>
		/// <param name="key">Key.</param>
		private bool IsComplete(string key)
		{
			// Unknown keys count as not complete.
			return this.information.ContainsKey(key) && this.information[key].IsComplete;
		}
		#endregion
		#region Set / Add

		/// <summary>
		/// Sets the specified combatant entry to complete.
		/// </summary>
		/// <param name="combatantID">Combatant ID.</param>
		/// <param name="classID">Class ID.</param>
		/// <param name="level">Level.</param>
		/// <param name="classLevel">Class level.</param>
		/// <param name="areaIDs">Area IDs.</param>
		/// <param name="ignoreNotScanable">Ignore combatant scanable flag.</param>
		/// <param name="ignoreNoEntry">Ignore combatant bestiary flag.</param>
		public void SetComplete(int combatantID, int classID, int level, int classLevel, int[] areaIDs, bool ignoreNotScanable, bool ignoreNoEntry)
		{
			// Unless ignoreNotScanable is set, a combatant flagged notScanable only gets a blank
			// entry. The blank path still applies the noBestiaryEntry check.
			if (!ignoreNotScanable && ORK.Combatants.Get(combatantID).notScanable)
			{
				this.AddBlank(combatantID, classID, level, classLevel, areaIDs, ignoreNoEntry);
			}
			else if (ignoreNoEntry || !ORK.Combatants.Get(combatantID).noBestiaryEntry)
			{
				this.SetComplete(this.CreateKey(combatantID, classID, level, classLevel), areaIDs);
			}
		}
		/// <summary>
		/// Sets the specified combatant entry to complete.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="areaIDs">Area IDs.</param>
		/// <param name="ignoreNotScanable">Ignore combatant scanable flag.</param>
		/// <param name="ignoreNoEntry">Ignore combatant bestiary flag.</param>
		public void SetComplete(Combatant combatant, int[] areaIDs, bool ignoreNotScanable, bool ignoreNoEntry)
		{
			if (!ignoreNotScanable && combatant.Setting.notScanable)
			{
				this.AddBlank(combatant, areaIDs, ignoreNoEntry);
			}
			else if (ignoreNoEntry || !combatant.Setting.noBestiaryEntry)
			{
				this.SetComplete(this.CreateKey(combatant), areaIDs);
			}
		}
		/// <summary>
		/// Sets the specified combatant entry to complete.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="areaIDs">Area I ds.</param>
		private void SetComplete(string key, int[] areaIDs)
		{
			// AddNew runs first, so the indexer below always finds the entry. areaIDs must not be
			// null. Areas already on the entry are skipped, and new ones go to both areaIDs and
			// newAreaIDs.
			if (this.settings.useBestiary)
			{
				this.AddNew(key);
				//area
				for (int i = 0; i < areaIDs.Length; i++)
				{
					if (!this.information[key].areaIDs.Contains(areaIDs[i]))
					{
						this.information[key].areaIDs.Add(areaIDs[i]);
						this.information[key].newAreaIDs.Add(areaIDs[i]);
					}
				}
				//set complete
				this.information[key].IsComplete = true;
				this.MarkDataChanged(true);
			}
		}

		/// <summary>
		/// Adds a blank entry to the data without flling it.
		/// </summary>
		/// <param name="combatantID">Combatant ID.</param>
		/// <param name="classID">Class ID.</param>
		/// <param name="level">Level.</param>
		/// <param name="classLevel">Class level.</param>
		/// <param name="areaIDs">Area IDs.</param>
		/// <param name="ignoreNoEntry">Ignore combatant bestiary flag.</param>
		public void AddBlank(int combatantID, int classID, int level, int classLevel, int[] areaIDs, bool ignoreNoEntry)
		{
			if (ignoreNoEntry || !ORK.Combatants.Get(combatantID).noBestiaryEntry)
			{
				this.AddBlank(this.CreateKey(combatantID, classID, level, classLevel), areaIDs);
			}
		}
		/// <summary>
		/// Adds a blank entry to the data without flling it.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="areaIDs">Area IDs.</param>
		/// <param name="ignoreNoEntry">Ignore combatant bestiary flag.</param>
		public void AddBlank(Combatant combatant, int[] areaIDs, bool ignoreNoEntry)
		{
			if (ignoreNoEntry || !combatant.Setting.noBestiaryEntry)
			{
				this.AddBlank(this.CreateKey(combatant), areaIDs);
			}
		}
		/// <summary>
		/// Adds a blank entry to the data without flling it.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="areaIDs">Area IDs.</param>
		private void AddBlank(string key, int[] areaIDs)
		{
			// Only unknown keys are added. An existing entry, complete or not, keeps its data and
			// gets none of these areas. AddRange copies areaIDs as given, repeated IDs included.
			if (this.settings.useBestiary && !this.IsKnown(key))
			{
				this.AddNew(key);
				this.information[key].areaIDs.AddRange(areaIDs);
				this.information[key].newAreaIDs.AddRange(areaIDs);
				this.MarkDataChanged(true);
			}
		}

		/// <summary>
		/// Adds a new entry and fires events.
		/// </summary>
		/// <param name="key">Key.</param>
		private BestiaryEntry AddNew(string key)
		{
			// An existing key is returned unchanged, so repeated calls have no further effect. The
			// statusChanged flag, the first-add mark and the added notification happen only for a
			// newly created entry.
			if (!this.IsKnown(key))
			{
				var entry = new BestiaryEntry(key);
				this.information.Add(key, entry);

				// statusChanged lets UpdateLists list this entry's combatant type as new.
				entry.statusChanged = true;

				//mark new content
				MarkNewContent.Bestiary.MarkFirstAdd(entry);

				//event
				this.settings.entryAddedNotification.Show(entry.GetCombatant());

				return entry;
			}
			else
			{
				return this.information[key];
			}
		}
		#endregion
		#region Get/Set Status
		/// <summary>
		/// Check on encounter event.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void Encounter(Combatant combatant)
		{
			// Only enemies of the active group's leader are recorded, and combatants flagged
			// noBestiaryEntry never are. The current area is added even for complete entries,
			// since AddArea runs outside the completeness check. Its MarkDataChanged call also
			// covers any learning done here.
			if (this.settings.useBestiary
				&& !combatant.Setting.noBestiaryEntry
				&& combatant.IsEnemy(ORK.Game.ActiveGroup.Leader))
			{
				//create key
				var key = this.CreateKey(combatant);
				//is bestiary complete
				if (!this.IsComplete(key))
				{
					// changed tracks whether this event taught anything new; it decides the change
					// mark and the updated notification.
					bool changed = false;
					// With autoAddEntry off, an entry is created only when some setting learns on
					// this event, so an encounter alone can leave no entry.
					BestiaryEntry entry = null;
					//add new entry
					if (this.settings.autoAddEntry)
					{
						entry = this.AddNew(key);
					}
					//battle learning switches
					if (!combatant.Setting.notScanable)
					{
						//status value
						if (BestiaryLearnType.Encounter == this.settings.statusValue.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							if (!entry.status.statusValues)
							{
								entry.status.statusValues = true;
								changed = true;
							}
						}
						//equipment
						if (BestiaryLearnType.Encounter == this.settings.equipment.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							if (!entry.status.equipment)
							{
								entry.status.equipment = true;
								changed = true;
							}
						}
						//attack attributes
						if (BestiaryLearnType.Encounter == this.settings.attackAttribute.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							entry.status.SetAllAttackAttributes(true, ref changed);
						}
						//defence attributes
						if (BestiaryLearnType.Encounter == this.settings.defenceAttribute.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							entry.status.SetAllDefenceAttributes(true, ref changed);
						}
						//defence attribute IDs
						if (BestiaryLearnType.Encounter == this.settings.defenceAttributeID.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							entry.status.SetAllDefenceAttributeIDs(true, ref changed);
						}
						//fire event
						if (changed && entry != null)
						{
							//mark new content
							entry.statusChanged = true;
							// Only an entry that learned something gets statusChanged and the
							// change mark.
							MarkNewContent.Bestiary.MarkEachChange(entry);
						}
					}
					//check complete
					if (entry != null)
					{
						// CheckComplete can finish the entry from the flags just set. When it
						// does, the completed notification is shown instead of the updated one.
						entry.CheckComplete();
						//events
						if (entry.IsComplete)
						{
							//completed notification
							this.settings.entryCompletedNotification.Show(entry.GetCombatant());
						}
						else if (changed)
						{
							//updated notification
							this.settings.entryUpdatedNotification.Show(entry.GetCombatant());
						}
					}
				}
				//add area
				this.AddArea(key, ORK.Game.AreaID);
			}
		}
		/// <summary>
		/// Attack event.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void Attack(Combatant combatant)
		{
			// Attack attributes are not set all at once here. With learn type Attack they come one
			// at a time through SetAttackAttribute. No area is recorded on this event.
			if (this.settings.useBestiary
				&& !combatant.Setting.noBestiaryEntry
				&& combatant.IsEnemy(ORK.Game.ActiveGroup.Leader))
			{
				//create key
				var key = this.CreateKey(combatant);
				//is bestiary complete
				if (!this.IsComplete(key))
				{
					bool changed = false;
					BestiaryEntry entry = null;
					//add new entry
					if (this.settings.autoAddEntry)
					{
						entry = this.AddNew(key);
					}
					//battle learning switches
					if (!combatant.Setting.notScanable)
					{
						//status value
						if (BestiaryLearnType.Attack == this.settings.statusValue.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							if (!entry.status.statusValues)
							{
								entry.status.statusValues = true;
								changed = true;
							}
						}
						//equipment
						if (BestiaryLearnType.Attack == this.settings.equipment.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							if (!entry.status.equipment)
							{
								entry.status.equipment = true;
								changed = true;
							}
						}
						//defence attributes
						if (BestiaryLearnType.Attack == this.settings.defenceAttribute.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							entry.status.SetAllDefenceAttributes(true, ref changed);
						}
						//defence attribute IDs
						if (BestiaryLearnType.Attack == this.settings.defenceAttributeID.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							entry.status.SetAllDefenceAttributeIDs(true, ref changed);
						}
						//fire event
						if (changed && entry != null)
						{
							//mark new content
							entry.statusChanged = true;
							MarkNewContent.Bestiary.MarkEachChange(entry);
						}
					}
					//check complete
					if (entry != null)
					{
						// Data is marked changed only when an entry exists; without one nothing
						// was stored.
						entry.CheckComplete();
						//data
						this.MarkDataChanged(true);

						//events
						if (entry.IsComplete)
						{
							//completed notification
							this.settings.entryCompletedNotification.Show(entry.GetCombatant());
						}
						else if (changed)
						{
							//updated notification
							this.settings.entryUpdatedNotification.Show(entry.GetCombatant());
						}
					}
				}
			}
		}
		/// <summary>
		/// Set attack attribute event.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="attributeID">Attribute ID.</param>
		/// <param name="subAttributeID">Sub attribute ID.</param>
		public void SetAttackAttribute(Combatant combatant, int attributeID, int subAttributeID)
		{
			// Per-attribute learning needs attackAttribute.learnOn to be Attack. Other learn types
			// set all attack attributes at once in the event methods.
			if (this.settings.useBestiary
				&& !combatant.Setting.noBestiaryEntry
				&& combatant.IsEnemy(ORK.Game.ActiveGroup.Leader)
				&& BestiaryLearnType.Attack == this.settings.attackAttribute.learnOn)
			{
				//create key
				var key = this.CreateKey(combatant);
				//is bestiary complete
				if (!this.IsComplete(key))
				{
					// The outer IsComplete check means the completed notification shows only on
					// the call that completes the entry.
					bool changed = false;
					// An entry is always created here, even with autoAddEntry off.
					this.AddNew(key);
					//battle learning switches
					if (!combatant.Setting.notScanable)
					{
						if (this.information[key].status.SetAttackAttribute(attributeID, subAttributeID, true))
						{
							changed = true;
							//mark new content
							this.information[key].statusChanged = true;
							MarkNewContent.Bestiary.MarkEachChange(this.information[key]);
						}
					}
					//check complete
					this.information[key].CheckComplete();
					//data
					this.MarkDataChanged(true);

					//events
					if (this.information[key].IsComplete)
					{
						//completed notification
						this.settings.entryCompletedNotification.Show(this.information[key].GetCombatant());
					}
					else if (changed)
					{
						//updated notification
						this.settings.entryUpdatedNotification.Show(this.information[key].GetCombatant());
					}
				}
			}
		}
		/// <summary>
		/// Attacked by event.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void AttackedBy(Combatant combatant)
		{
			// Defence attributes are not set all at once here. With learn type AttackedBy they
			// come one at a time through SetDefenceAttribute.
			if (this.settings.useBestiary
				&& !combatant.Setting.noBestiaryEntry
				&& combatant.IsEnemy(ORK.Game.ActiveGroup.Leader))
			{
				//create key
				var key = this.CreateKey(combatant);
				//is bestiary complete
				if (!this.IsComplete(key))
				{
					bool changed = false;
					BestiaryEntry entry = null;
					//add new entry
					if (this.settings.autoAddEntry)
					{
						entry = this.AddNew(key);
					}
					//battle learning switches
					if (!combatant.Setting.notScanable)
					{
						//status value
						if (BestiaryLearnType.AttackedBy == this.settings.statusValue.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							if (!entry.status.statusValues)
							{
								entry.status.statusValues = true;
								changed = true;
							}
						}
						//equipment
						if (BestiaryLearnType.AttackedBy == this.settings.equipment.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							if (!entry.status.equipment)
							{
								entry.status.equipment = true;
								changed = true;
							}
						}
						//attack attributes
						if (BestiaryLearnType.AttackedBy == this.settings.attackAttribute.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							entry.status.SetAllAttackAttributes(true, ref changed);
						}
						//defence attribute IDs
						if (BestiaryLearnType.AttackedBy == this.settings.defenceAttributeID.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							entry.status.SetAllDefenceAttributeIDs(true, ref changed);
						}
						//fire event
						if (changed && entry != null)
						{
							//mark new content
							entry.statusChanged = true;
							MarkNewContent.Bestiary.MarkEachChange(entry);
						}
					}
					//check complete
					if (entry != null)
					{
						entry.CheckComplete();
						//data
						this.MarkDataChanged(true);
						//events
						if (entry.IsComplete)
						{
							//completed notification
							this.settings.entryCompletedNotification.Show(entry.GetCombatant());
						}
						else if (changed)
						{
							//updated notification
							this.settings.entryUpdatedNotification.Show(entry.GetCombatant());
						}
					}
				}
			}
		}
		/// <summary>
		/// Set defence attribute event.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="attributeID">Attribute ID.</param>
		/// <param name="subAttributeID">Sub attributes.</param>
		public void SetDefenceAttribute(Combatant combatant, int attributeID, int subAttributeID)
		{
			// Requires defenceAttribute.learnOn to be AttackedBy, the one group that AttackedBy
			// leaves out.
			if (this.settings.useBestiary
				&& !combatant.Setting.noBestiaryEntry
				&& combatant.IsEnemy(ORK.Game.ActiveGroup.Leader)
				&& BestiaryLearnType.AttackedBy == this.settings.defenceAttribute.learnOn)
			{
				//create key
				var key = this.CreateKey(combatant);
				//is bestiary complete
				if (!this.IsComplete(key))
				{
					bool changed = false;
					// An entry is always created here, even with autoAddEntry off.
					this.AddNew(key);
					//battle learning switches
					if (!combatant.Setting.notScanable)
					{
						if (this.information[key].status.SetDefenceAttribute(attributeID, subAttributeID, true))
						{
							changed = true;
							//mark new content
							this.information[key].statusChanged = true;
							MarkNewContent.Bestiary.MarkEachChange(this.information[key]);
						}
					}
					//check complete
					this.information[key].CheckComplete();
					//data
					this.MarkDataChanged(true);

					//events
					if (this.information[key].IsComplete)
					{
						//completed notification
						this.settings.entryCompletedNotification.Show(this.information[key].GetCombatant());
					}
					else if (changed)
					{
						//updated notification
						this.settings.entryUpdatedNotification.Show(this.information[key].GetCombatant());
					}
				}
			}
		}
		/// <summary>
		/// Killed event.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void Killed(Combatant combatant)
		{
			// Covers all five groups for learn type Death. Like Attack, it records no area.
			if (this.settings.useBestiary
				&& !combatant.Setting.noBestiaryEntry
				&& combatant.IsEnemy(ORK.Game.ActiveGroup.Leader))
			{
				//create key
				var key = this.CreateKey(combatant);
				//is bestiary complete
				if (!this.IsComplete(key))
				{
					bool changed = false;
					BestiaryEntry entry = null;
					//add new entry
					if (this.settings.autoAddEntry)
					{
						entry = this.AddNew(key);
					}
					//battle learning switches
					if (!combatant.Setting.notScanable)
					{
						//status value
						if (BestiaryLearnType.Death == this.settings.statusValue.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							if (!entry.status.statusValues)
							{
								entry.status.statusValues = true;
								changed = true;
							}
						}
						//equipment
						if (BestiaryLearnType.Death == this.settings.equipment.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							if (!entry.status.equipment)
							{
								entry.status.equipment = true;
								changed = true;
							}
						}
						//attack attributes
						if (BestiaryLearnType.Death == this.settings.attackAttribute.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							entry.status.SetAllAttackAttributes(true, ref changed);
						}
						//defence attributes
						if (BestiaryLearnType.Death == this.settings.defenceAttribute.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							entry.status.SetAllDefenceAttributes(true, ref changed);
						}
						//defence attribute IDs
						if (BestiaryLearnType.Death == this.settings.defenceAttributeID.learnOn)
						{
							if (entry == null)
							{
								entry = this.AddNew(key);
							}
							entry.status.SetAllDefenceAttributeIDs(true, ref changed);
						}
						//fire event
						if (changed && entry != null)
						{
							//mark new content
							entry.statusChanged = true;
							MarkNewContent.Bestiary.MarkEachChange(entry);
						}
					}
					//check complete
					if (entry != null)
					{
						entry.CheckComplete();
						//data
						this.MarkDataChanged(true);
						//events
						if (entry.IsComplete)
						{
							//completed notification
							this.settings.entryCompletedNotification.Show(entry.GetCombatant());
						}
						else if (changed)
						{
							//updated notification
							this.settings.entryUpdatedNotification.Show(entry.GetCombatant());
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes the specified combatant entry.
		/// </summary>
		/// <param name="combatantID">Combatant ID.</param>
		/// <param name="classID">Class ID.</param>
		/// <param name="level">Level.</param>
		/// <param name="classLevel">Class level.</param>
		public void Remove(int combatantID, int classID, int level, int classLevel)
		{
			this.Remove(this.CreateKey(combatantID, classID, level, classLevel));
		}
		/// <summary>
		/// Removes the specified combatant entry.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void Remove(Combatant combatant)
		{
			this.Remove(this.CreateKey(combatant));
		}
		/// <summary>
		/// Removes the entry with the specified key.
		/// </summary>
		/// <param name="key">Key.</param>
		private void Remove(string key)
		{
			// With useBestiary off, nothing is removed.
			if (this.settings.useBestiary)
			{
				if (this.information.ContainsKey(key))
				{
					// The entry is kept so the removed notification can still show its combatant
					// after the key is gone.
					var t = this.information[key];

					this.information.Remove(key);
					this.MarkDataChanged(true);

					//notification
					this.settings.entryRemovedNotification.Show(t.GetCombatant());
				}
			}
		}
		#endregion
		#region Save/Load

		/// <summary>
		/// Saves to a data object.
		/// </summary>
		/// <returns>The data object.</returns>
		public DataObject SaveGame()
		{
			var data = new DataObject();

			var d = new Dictionary<string, DataObject>();
			foreach (var pair in this.information)
			{
				d.Add(pair.Key, pair.Value.SaveGame());
			}
			// Entries are saved under their keys, so the stored keys follow the separation setting
			// in force at save time.
			data.SetData<DataObject>(d, typeof(DataObject));

			return data;
		}
		/// <summary>
		/// Loads the data from a data object.
		/// </summary>
		/// <param name="data">Data.</param>
		public void LoadGame(DataObject data)
		{
			// Clearing first drops the previous game's entries, reloads the settings and marks the
			// data changed, so the lists are rebuilt from the loaded entries. With null or empty
			// data the bestiary stays empty.
			this.Clear();
			if (data != null)
			{
				Dictionary<string, DataObject> d = data.GetData<DataObject>(typeof(DataObject));
				if (d != null && d.Count > 0)
				{
					foreach (var pair in d)
					{
						var entry = new BestiaryEntry(pair.Key, pair.Value);
						//check entry ids
						if (entry.ID >= 0 && entry.ID < ORK.Combatants.Count && entry.ClassID >= 0 && entry.ClassID < ORK.Classes.Count)
						{
							// Entries whose combatant ID or class ID is outside the current data
							// are dropped.
							this.information.Add(pair.Key, entry);
						}
					}
				}
			}
		}
		#endregion
	}
}
