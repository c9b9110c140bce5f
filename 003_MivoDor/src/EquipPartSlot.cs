namespace MivoDor
{
	/// <summary>
	/// A class representing a combatant's equipment part.
	/// </summary>
	public class EquipPartSlot : ISaveData
	{
		/// The equipment, if any.
		private EquipShortcut equipment;
		
		/// The index of the equipment part set active.
		private int partSetIndex = 0;
		
		/// If >= 0 the part this part is blocked by, else = -1.
		private int blocked = -1;
		/// If >= 0 the part this part is linked to, else = -1.
		private int linked = -1;
		
		/// If true, this slot is available.
		private bool available = false;
		/// If true, this slot is locked.
		private bool locked = false;
		
		/// If false, a viewer for blocked equipment won't be displayed.
		private bool displayViewer = true;
		
		/// If true, this part contributes.
		private bool contribute = false;
		
		/// <summary>
		/// Creates a new equipment part slot.
		/// </summary>
		/// <param name="contribute">If true, this part contributes.</param>
		public EquipPartSlot(bool contribute)
		{
			// Contribution starts from the equipment part's setting; the other state is filled in
			// later or by LoadGame.
			this.contribute = contribute;
		}
		
		/// <summary>
		/// Returns true if this part is equipped.
		/// </summary>
		public bool Equipped
		{
			get
			{
				// Blocked or linked slots always hold no equipment, because those setters clear
				// it.
				return this.equipment != null;
			}
		}
		
		/// <summary>
		/// Equipment shortcut.
		/// </summary>
		public EquipShortcut Equipment
		{
			get
			{
				return equipment;
			}
			set
			{
				// Equipping a slot makes it a slot of its own again, so any block or link is
				// cleared.
				equipment = value;
				blocked = -1;
				linked = -1;
			}
		}
		
		/// <summary>
		/// If false, a viewer for blocked equipment won't be displayed. 
		/// </summary>
		public bool DisplayViewer
		{
			get
			{
				return displayViewer;
			}
			set
			{
				displayViewer = value;
			}
		}

		/// <summary>
		/// Gets a copy of this equipment part slot.
		/// </summary>
		/// <returns>The copy of this equipment part slot.</returns>
		public EquipPartSlot GetCopy()
		{
			// The equipment is copied and not shared, so changing the copy's equipment doesn't
			// change this slot's.
			EquipPartSlot part = new EquipPartSlot(this.contribute);
			part.partSetIndex = this.partSetIndex;
			part.blocked = this.blocked;
			part.linked = this.linked;
			part.available = this.available;
			part.locked = this.locked;
			part.displayViewer = this.displayViewer;
			if (this.equipment != null)
			{
				part.equipment = this.equipment.GetCopy(-1) as EquipShortcut;
			}
			return part;
		}

		//*******************************************************************************************

		/// <summary>
		/// Gets or sets the availability.
		/// </summary>
		/// <value><c>true</c> if available; otherwise, <c>false</c>.</value>
		public bool Available
		{
			get
			{
				return available;
			}
			set
			{
				available = value;
			}
		}
		/// <summary>
		/// Gets or sets if this slot is locked.
		/// </summary>
		/// <value>The lock state.</value>
		public bool Locked
		{
			get
			{
				return locked;
			}
			set
			{
				locked = value;
			}
		}

		/// <summary>
		/// Gets or sets the activated part set index.
		/// </summary>
		/// <value>The activate part set index.</value>
		public int PartSetIndex
		{
			get
			{
				return partSetIndex;
			}
			set
			{
				partSetIndex = value;
			}
		}
		/// <summary>
		/// Gets or sets the contribute state of this part.
		/// </summary>
		/// <value>The contribute state of this part.</value>
		public bool Contribute
		{
			get
			{
				return contribute;
			}
			set
			{
				contribute = value;
			}
		}
		/// <summary>
		/// Executes the specified checks on this part, e.g. checking for contribution.
		/// </summary>
		/// <param name="check">The Consider mode to check.</param>
		public bool CheckContributing(Consider check)
		{
			// Ignore always passes. Yes passes only contributing slots and No passes only
			// non-contributing ones.
			return (Consider.Ignore == check || (check == Consider.Yes) == this.contribute);
		}
		
		/// <summary>
		/// Gets the real part ID, if linked or blocked, this function will set the
		/// reference variable 'partID' to the real part id.
		/// </summary>
		/// <param name="partID">The reference part id variable to modify.</param>
		public void GetRealPartID(ref int partID)
		{
			// Blocking is checked before linking, but the setters keep at most one of the two set,
			// so the order only matters for state loaded from a save.
			if (BlockedByPartID != -1)
			{
				partID = BlockedByPartID;
			}
			else if (LinkedPartID != -1)
			{
				partID = LinkedPartID;
			}
		}

		/// <summary>
		/// Returns true if the part is blocked by another part.
		/// </summary>
		public bool IsBlocked
		{
			get
			{
				return (blocked != -1);
			}
		}

		/// <summary>
		/// The index of the part blocked by. -1 if not blocked.
		/// </summary>
		public int BlockedByPartID
		{
			get
			{
				return blocked;
			}
			set
			{
				// A slot is either blocked, linked or equipped; setting the block clears the other
				// two.
				blocked = value;
				linked = -1;
				equipment = null;
			}
		}

		/// <summary>
		/// Returns true if the part is linked another part.
		/// </summary>
		public bool IsLinked
		{
			get
			{
				return (linked != -1);
			}
		}

		/// <summary>
		/// The index of the part linked to, or -1.
		/// </summary>
		/// <value>The equipment part index, the part is linked to, or -1.</value>
		public int LinkedPartID
		{
			get
			{
				return linked;
			}
			set
			{
				// Linking clears the block and the equipment, for the same reason as blocking.
				linked = value;
				blocked = -1;
				equipment = null;
			}
		}

		/// <summary>
		/// Checks the allow unequip settings.
		/// </summary>
		/// <returns><c>true</c>, if unequip is allowed, <c>false</c> otherwise.</returns>
		public bool CheckAllowUnequip(int partID, Combatant toInventory)
		{
			// Without equipment this is false, so an empty slot can't be unequipped. A limited
			// inventory only blocks unequipping when both block settings are on and the item won't
			// fit.
			return (equipment != null
				&& this.partSetIndex >= 0
				&& this.partSetIndex < equipment.Setting.partSet.Length
				&& equipment.Setting.partSet[this.partSetIndex].CheckAllowUnequip(partID)
				&& (toInventory == null
					|| !toInventory.Inventory.HasLimit
					|| !ORK.InventorySettings.blockAdd
					|| !ORK.InventorySettings.limitBlockUnequip
					|| toInventory.Inventory.CanCollect(equipment, -1)));
		}
		/// <summary>
		/// Checks the locked parts settings.
		/// </summary>
		/// <returns><c>true</c>, if any part is locked, <c>false</c> otherwise.</returns>
		public bool CheckLockedParts(int partID, Combatant combatant)
		{
			// A part set index outside the equipment's part sets counts as not locked, and does
			// not throw.
			return (equipment != null
				&& this.partSetIndex >= 0
				&& this.partSetIndex < equipment.Setting.partSet.Length
				&& equipment.Setting.partSet[this.partSetIndex].CheckLockedParts(partID, combatant));
		}

		/// <summary>
		/// Gets the blocked viewers.
		/// </summary>
		/// <param name="blocked">The list where should add the blocked viewers.</param>
		public void GetBlockedViewers(ref System.Collections.Generic.List<int> blocked)
		{
			// Nothing is added when there is no equipment or the part set index is out of range.
			if (equipment != null
				&& this.partSetIndex >= 0
				&& this.partSetIndex < equipment.Setting.partSet.Length)
			{
				equipment.Setting.partSet[this.partSetIndex].GetBlockedViewers(ref blocked);
			}
		}
		
		/// <summary>
		/// Gets the activated part set.
		/// </summary>
		/// <returns>The activated part set, or null.</returns>
		public EquipableOn GetPartSet()
		{
			if(equipment != null
				&& this.partSetIndex >= 0
				&& this.partSetIndex < equipment.Setting.partSet.Length)
			{
				return equipment.Setting.partSet[this.partSetIndex];
			}
			return null;
		}
		
		//*******************************************************************************************

		/// <summary>
		/// Saves the game.
		/// </summary>
		/// <returns>The game data.</returns>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			// displayViewer and contribute are not saved; they keep whatever value the slot had
			// before loading.
			data.Set("blocked", this.blocked);
			data.Set("linked", this.linked);
			data.Set("available", this.available);
			data.Set("locked", this.locked);
			data.Set("partSetIndex", this.partSetIndex);
			if (this.equipment != null)
			{
				data.Set("equipment", this.equipment.SaveGame());
			}
			return data;
		}
		/// <summary>
		/// Loads the game using the specified game data.
		/// </summary>
		/// <param name="data">The game data to use.</param>
		public void LoadGame(DataObject data)
		{
			// Cleared first so a missing or null entry loads as empty and stale equipment doesn't
			// carry over.
			this.equipment = null;
			if (data != null)
			{
				data.Get("blocked", ref this.blocked);
				data.Get("linked", ref this.linked);
				data.Get("available", ref this.available);
				data.Get("locked", ref this.locked);
				data.Get("partSetIndex", ref this.partSetIndex);
				DataObject temp = data.GetFile("equipment");
				if (temp != null)
				{
					this.equipment = new EquipShortcut();
					this.equipment.LoadGame(temp);
					if (this.equipment.IsType(EquipSet.Weapon))
					{
						// Equipment whose ID is outside the current weapon list is dropped, so a
						// save made before weapons were removed still loads.
						if (this.equipment.ID < 0
							|| !(this.equipment.ID < ORK.Weapons.Count))
						{
							this.equipment = null;
						}
					}
					else if (this.equipment.IsType(EquipSet.Armor))
					{
						// Armor IDs are checked against the current armor list in the same way.
						if (this.equipment.ID < 0
							|| !(this.equipment.ID < ORK.Armors.Count))
						{
							this.equipment = null;
						}
					}
				}
			}
		}
	}
}
