namespace MivoDor
{
	using System;
	using System.Collections.Generic;
		
	/// <summary>
	/// A Container class for linked combatants.
	/// </summary>
	public class CombatantLinks
	{
		/// <summary>
		/// Created lazily on the first Set or Add, so every read must handle null. Each key maps to
		/// a list that may hold duplicates.
		/// </summary>
		private Dictionary<string, List<Combatant>> linkedCombatants;


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.CombatantLinks"/> class.
		/// </summary>
		public CombatantLinks()
		{
		}

		/// <summary>
		/// Clear this instance.
		/// </summary>
		public void Clear()
		{
			if (this.linkedCombatants != null)
			{
				this.linkedCombatants.Clear();
			}
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.CombatantLinks"/> has combatants.
		/// </summary>
		/// <value><c>true</c> if it has; otherwise, <c>false</c>.</value>
		public bool Has
		{
			get
			{
				// True if any key exists; Remove deletes emptied keys, but Set can leave an empty
				// list under a key.
				return (this.linkedCombatants != null && this.linkedCombatants.Count > 0);
			}
		}

		/// <summary>
		/// Change linked combatants.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="combatant">Combatant.</param>
		/// <param name="changeType">Change type.</param>
		public void Change(string key, Combatant combatant, ListChangeType changeType)
		{
			if (ListChangeType.Clear == changeType)
			{
				// Clear removes the whole key, not just the list contents.
				if (this.linkedCombatants != null && this.linkedCombatants.ContainsKey(key) == true)
				{
					this.linkedCombatants.Remove(key);
				}
			}
			else if (ListChangeType.Set == changeType)
			{
				if (this.linkedCombatants == null)
				{
					this.linkedCombatants = new Dictionary<string, List<Combatant>>();
				}
				
				List<Combatant> list = null;
				// Set reuses the existing list object, so callers already holding it from Get see
				// the new single entry.
				if (this.linkedCombatants.TryGetValue(key, out list) == true)
				{
					list.Clear();
				}
				else
				{
					list = new List<Combatant>();
					this.linkedCombatants.Add(key, list);
				}
				list.Add(combatant);
			}
			else if (changeType == ListChangeType.Add)
			{
				if (this.linkedCombatants == null)
				{
					this.linkedCombatants = new Dictionary<string, List<Combatant>>();
				}
				
				List<Combatant> list = null;
				if (this.linkedCombatants.TryGetValue(key, out list) == false)
				{
					list = new List<Combatant>();
					this.linkedCombatants.Add(key, list);
				}
				// Add does not check for duplicates; the same combatant added twice is stored
				// twice.
				list.Add(combatant);
			}
			else if (ListChangeType.Remove == changeType)
			{
				if (this.linkedCombatants != null)
				{
					List<Combatant> list = null;
					if (this.linkedCombatants.TryGetValue(key, out list) == true)
					{
						// Only the first matching entry is removed.
						list.Remove(combatant);
						
						// Keys that become empty are dropped, so Get then returns null instead of
						// an empty list.
						if (list.Count == 0)
						{
							this.linkedCombatants.Remove(key);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Set linked combatants.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="combatants">Combatants.</param>
		public void Set(string key, List<Combatant> combatants)
		{
			if (this.linkedCombatants == null)
			{
				this.linkedCombatants = new Dictionary<string, List<Combatant>>();
			}
			
			List<Combatant> list = null;
			// The list is cleared and refilled rather than replaced, so references returned by Get
			// stay valid. An empty input leaves an empty list under the key.
			if (this.linkedCombatants.TryGetValue(key, out list) == true)
			{
				list.Clear();
			}
			else
			{
				list = new List<Combatant>();
				this.linkedCombatants.Add(key, list);
			}
			list.AddRange(combatants);
		}

		/// <summary>
		/// Gets linked cobatants.
		/// </summary>
		/// <returns>The linked combatants.</returns>
		/// <param name="key">Key.</param>
		public List<Combatant> Get(string key)
		{
			List<Combatant> list = null;
			if (this.linkedCombatants != null && this.linkedCombatants.TryGetValue(key, out list) == true)
			{
				// Returns the stored list itself, so changes made by the caller change the links.
				return list;
			}
			// A missing key returns null, not an empty list.
			return null;
		}

		/// <summary>
		/// Determines if the combatant is linked.
		/// </summary>
		/// <returns><c>true</c> when the combatant is linked<c>false</c> otherwise.</returns>
		/// <param name="key">Key of the linked combatants.</param>
		/// <param name="combatant">Combatant.</param>
		public bool Contains(string key, Combatant combatant)
		{
			List<Combatant> list = null;
			if (this.linkedCombatants != null && this.linkedCombatants.TryGetValue(key, out list) == true)
			{
				return list.Contains(combatant);
			}
			return false;
		}

		/// <summary>
		/// Gets the number of linked combatants.
		/// </summary>
		/// <returns>The number of combatants linked with the key.</returns>
		/// <param name="key">Key of the linked combatants.</param>
		public int Count(string key)
		{
			List<Combatant> list = null;
			if (this.linkedCombatants != null && this.linkedCombatants.TryGetValue(key, out list) == true)
			{
				return list.Count;
			}
			return 0;
		}
	}
}
