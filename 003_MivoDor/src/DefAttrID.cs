namespace MivoDor
{
	/// <summary>
	/// Defence attribute ID.
	/// </summary>
	public class DefAttrID : ISaveData
	{
		/// <summary>
		/// The combatant this attribute belongs to.
		/// </summary>
		private Combatant owner;
		/// <summary>
		/// The real ID of the attribute (index).
		/// </summary>
		private int realID = 0;
		/// <summary>
		/// The base ID.
		/// </summary>
		private int baseID = 0;
		/// <summary>
		/// The current ID.
		/// </summary>
		private int currentID = 0;
		
		/// <summary>
		/// The last current ID.
		/// Used to detect changes and fire events.
		/// </summary>
		private int lastCurrentID = 0;
		
		/// <summary>
		/// Occurs when a value is changed.
		/// </summary>
		private NotifyCombatantInt2 changedHandler;
		/// <summary>
		/// Is raised when a simple values has changed.
		/// </summary>
		private Notify simpleChangedHandler;
		
		/// <summary>
		/// Occurs when the defence attributes changed.
		/// </summary>
		public event NotifyCombatantInt2 Changed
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
		/// Occurs for simple change.
		/// </summary>
		public event Notify SimpleChanged
		{
			add
			{
				this.simpleChangedHandler += value;
			}
			remove
			{
				this.simpleChangedHandler -= value;
			}
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.DefAttrID"/> class.
		/// </summary>
		/// <param name="id">Real ID.</param>
		/// <param name="o">Owner combatant.</param>
		public DefAttrID(int id, Combatant o)
		{
			this.realID = id;
			this.owner = o;
		}
		
		/// <summary>
		/// Gets the real ID.
		/// </summary>
		/// <value>The real ID.</value>
		public int RealID
		{
			get
			{
				return this.realID;
			}
		}
		
		/// <summary>
		/// Inits the ID.
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void InitID(int id)
		{
			// Sets base, current and last together, so the next notify sees no change.
			this.baseID = id;
			this.currentID = id;
			this.lastCurrentID = id;
		}
		
		/// <summary>
		/// Sets the class with the given base and current id.
		/// </summary>
		/// <param name="baseID">Base ID.</param>
		/// <param name="currentID">Current ID.</param>
		public void Set(int baseID, int currentID)
		{
			// Last is set to current, so no event follows this load-style set.
			this.baseID = baseID;
			this.currentID = currentID;
			this.lastCurrentID = currentID;
		}
		
		/// <summary>
		/// Notifies the event if the current != last current.
		/// </summary>
		private void Notify()
		{
			// owner must be set; FireChanged is called for every real change.
			if(this.currentID != this.lastCurrentID)
			{
				if(this.changedHandler != null)
				{
					this.changedHandler(this.owner,
					                    this.realID, this.currentID);
				}
				if(this.simpleChangedHandler != null)
				{
					this.simpleChangedHandler();
				}
				this.owner.FireChanged();
				this.lastCurrentID = this.currentID;
			}
		}
		
		/// <summary>
		/// Gets the current ID.
		/// </summary>
		/// <returns>The ID.</returns>
		public int GetID()
		{
			return this.currentID;
		}

		/// <summary>
		/// Gets the base ID.
		/// </summary>
		/// <returns>The base ID.</returns>
		public int GetBaseID()
		{
			return this.baseID;
		}
		
		/// <summary>
		/// Gets the preview ID.
		/// Is the current ID if there is not preview.
		/// </summary>
		/// <returns>The preview ID.</returns>
		public int GetPreviewID()
		{
			if(this.owner.Status.PreviewAvailable)
			{
				// The preview array is indexed by realID and must hold an entry for this
				// attribute.
				return this.owner.Status.Preview.defIDs[this.realID];
			}
			return this.currentID;
		}
		
		/// <summary>
		/// Sets the current ID.
		/// Notifies the event if the current != last current.
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void SetID(int id)
		{
			this.currentID = id;
			this.Notify();
		}
		
		/// <summary>
		/// Resets the ID to the base ID.
		/// </summary>
		public void ResetID()
		{
			// No Notify here; the change is reported on the next SetID or SetBaseID.
			this.currentID = this.baseID;
		}
		
		/// <summary>
		/// Sets the base ID.
		/// Notifies the event if the current != last current.
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void SetBaseID(int id)
		{
			// Notify compares only currentID, so changing the base alone raises no event.
			this.baseID = id;
			this.Notify();
		}
		
		/// <summary>
		/// Saves the class.
		/// </summary>
		/// <returns>The saved data file.</returns>
		public DataObject SaveGame()
		{
			DataObject b = new DataObject();
			b.Set("b", this.baseID);
			b.Set("c", this.currentID);
			b.Set("l", this.lastCurrentID);
			return b;
		}
		
		/// <summary>
		/// Loads the class with the given data saved in the save function.
		/// </summary>
		/// <param name="data">Data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				data.Get("b", ref this.baseID);
				data.Get("c", ref this.currentID);
				data.Get("l", ref this.lastCurrentID);
			}
		}
	}
}
