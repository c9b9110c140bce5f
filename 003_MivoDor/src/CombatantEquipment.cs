using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The equipment of a combatant: one slot for each equipment part, which parts are available,
	/// blocked or locked, and equipping and unequipping weapons and armors.
	/// </summary>
	public class CombatantEquipment : ISaveData
	{
		private Combatant owner;

		private EquipPartSlot[] parts;

		private List<int> addedParts = new List<int>();

		private List<int> blockedParts = new List<int>();

		private List<int> blockedViewers = new List<int>();

		private Notify simpleChangedHandler;

		/// <summary>
		/// Occurs when the equipment changed.
		/// </summary>
		public event Notify SimpleChanged
		{
			add { this.simpleChangedHandler += value; }
			remove { this.simpleChangedHandler -= value; }
		}

		/// <summary>
		/// Creates the equipment of the combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public CombatantEquipment(Combatant owner)
		{
			this.owner = owner;
			this.parts = new EquipPartSlot[ORK.EquipmentParts.Count];
			for(int i = 0; i < this.parts.Length; i++)
			{
				this.parts[i] = new EquipPartSlot(true);
			}
		}

		/// <summary>
		/// Sets the available parts and equips the start equipment of the combatant's level.
		/// </summary>
		public void Init()
		{
			this.CheckAvailableParts(false);
			for(int i = 0; i < this.owner.Setting.startEquipment.Length; i++)
			{
				if(this.owner.Setting.startEquipment[i].EquipOn(this.owner))
				{
					break;
				}
			}
		}

		/// <summary>
		/// The available equipment: of the combatant's class, or of the combatant without class.
		/// </summary>
		public AvailableEquipment Settings
		{
			get
			{
				Class current = this.owner.Class.Current;
				return current != null ? current.availableEquipment : this.owner.Setting.availableEquipment;
			}
		}

		/// <summary>
		/// Gets the slot of an equipment part.
		/// </summary>
		/// <param name="partID">The equipment part ID.</param>
		public EquipPartSlot this[int partID]
		{
			get { return this.parts[partID]; }
		}

		/// <summary>
		/// The equipment part slots (index is the equipment part ID).
		/// </summary>
		public EquipPartSlot[] Parts
		{
			get { return this.parts; }
			set { this.parts = value; }
		}

		/// <summary>
		/// Notifies listeners that the equipment changed.
		/// </summary>
		public void FireChanged()
		{
			this.owner.Status.MarkResetStatus();
			this.owner.Status.Effects.MarkAutoEffectCheck();
			if(this.simpleChangedHandler != null)
			{
				this.simpleChangedHandler();
			}
			this.owner.FireChanged();
		}

		#region Parts
		/// <summary>
		/// Sets which parts are available: the parts of the combatant's and class' available
		/// equipment, and parts added by effects and abilities. Equipment on parts that are no
		/// longer available is unequipped (into the inventory if set).
		/// </summary>
		/// <param name="toInventory">If set to <c>true</c> unequipped equipment goes into the inventory.</param>
		public void CheckAvailableParts(bool toInventory)
		{
			Class current = this.owner.Class.Current;
			for(int i = 0; i < this.parts.Length; i++)
			{
				bool available = this.addedParts.Contains(i) ||
					(i < this.owner.Setting.availableEquipment.equipPart.Length &&
						this.owner.Setting.availableEquipment.equipPart[i]) ||
					(current != null && i < current.availableEquipment.equipPart.Length &&
						current.availableEquipment.equipPart[i]);
				this.parts[i].Available = available;
				if(!available && this.parts[i].Equipped)
				{
					this.UnequipAccess(i, toInventory ? this.owner : null, true, false);
				}
			}
		}

		/// <summary>
		/// Gets the available parts, checked for their contribution to the status.
		/// </summary>
		/// <param name="contributing">Which parts are added by their contribution (ignore adds all).</param>
		public List<int> GetAvailableParts(Consider contributing)
		{
			List<int> list = new List<int>();
			for(int i = 0; i < this.parts.Length; i++)
			{
				if(this.parts[i].Available && !this.blockedParts.Contains(i) &&
					this.parts[i].CheckContributing(contributing))
				{
					list.Add(i);
				}
			}
			return list;
		}

		/// <summary>
		/// True if the part is locked (its equipment can't be changed) or blocked.
		/// </summary>
		/// <param name="partID">The equipment part ID.</param>
		public bool IsPartLocked(int partID)
		{
			return partID >= 0 && partID < this.parts.Length &&
				(this.parts[partID].Locked || this.blockedParts.Contains(partID) ||
				this.owner.Status.Effects.BlockEquipmentChange);
		}

		/// <summary>
		/// True if the equipment can be equipped on the parts.
		/// </summary>
		/// <param name="equipType">Single (one of the parts) or multi (all parts).</param>
		/// <param name="equipPart">The parts the equipment is equipped on.</param>
		public bool CanEquip(EquipType equipType, bool[] equipPart)
		{
			for(int i = 0; i < equipPart.Length && i < this.parts.Length; i++)
			{
				if(equipPart[i])
				{
					bool free = this.parts[i].Available && !this.IsPartLocked(i);
					if(EquipType.Single == equipType && free)
					{
						return true;
					}
					else if(EquipType.Multi == equipType && !free)
					{
						return false;
					}
				}
			}
			return EquipType.Multi == equipType;
		}

		/// <summary>
		/// Makes a part available (e.g. added by a status effect).
		/// </summary>
		/// <param name="partID">The equipment part ID.</param>
		public void AddEquipmentPart(int partID)
		{
			this.addedParts.Add(partID);
			this.CheckAvailableParts(true);
			this.FireChanged();
		}

		/// <summary>
		/// Removes a part made available by <see cref="AddEquipmentPart"/>.
		/// </summary>
		/// <param name="partID">The equipment part ID.</param>
		public void RemoveEquipmentPart(int partID)
		{
			if(this.addedParts.Remove(partID))
			{
				this.CheckAvailableParts(true);
				this.FireChanged();
			}
		}

		/// <summary>
		/// Blocks a part (its equipment can't be changed).
		/// </summary>
		/// <param name="partID">The equipment part ID.</param>
		public void AddBlockedEquipmentPart(int partID)
		{
			this.blockedParts.Add(partID);
			this.FireChanged();
		}

		/// <summary>
		/// Removes a block added by <see cref="AddBlockedEquipmentPart"/>.
		/// </summary>
		/// <param name="partID">The equipment part ID.</param>
		public void RemoveBlockedEquipmentPart(int partID)
		{
			if(this.blockedParts.Remove(partID))
			{
				this.FireChanged();
			}
		}

		/// <summary>
		/// Hides the equipment viewer of a part.
		/// </summary>
		/// <param name="partID">The equipment part ID.</param>
		public void AddBlockedViewer(int partID)
		{
			this.blockedViewers.Add(partID);
			this.parts[partID].DisplayViewer = false;
			this.FireChanged();
		}

		/// <summary>
		/// Shows the equipment viewer of a part again.
		/// </summary>
		/// <param name="partID">The equipment part ID.</param>
		public void RemoveBlockedViewer(int partID)
		{
			this.blockedViewers.Remove(partID);
			this.parts[partID].DisplayViewer = !this.blockedViewers.Contains(partID);
			this.FireChanged();
		}

		/// <summary>
		/// Gets a copy of the parts with an equipment on a part (-1 for the first part it can be
		/// equipped on), e.g. for status previews.
		/// </summary>
		/// <param name="partID">The equipment part ID, -1 for the first possible part.</param>
		/// <param name="equip">The equipment.</param>
		public EquipPartSlot[] GetFakeEquip(int partID, EquipShortcut equip)
		{
			EquipPartSlot[] fake = new EquipPartSlot[this.parts.Length];
			for(int i = 0; i < fake.Length; i++)
			{
				fake[i] = this.parts[i].GetCopy();
			}
			if(partID < 0)
			{
				partID = this.GetEquipPart(equip);
			}
			if(partID >= 0 && partID < fake.Length)
			{
				fake[partID].Equipment = equip;
			}
			return fake;
		}

		private int GetEquipPart(EquipShortcut equip)
		{
			int first = -1;
			for(int i = 0; i < this.parts.Length; i++)
			{
				EquipableOn partSet;
				int partSetIndex = 0;
				if(this.parts[i].Available && !this.IsPartLocked(i) &&
					equip.Setting.IsEquipableOn(i, this.owner, out partSet, ref partSetIndex))
				{
					if(!this.parts[i].Equipped)
					{
						return i;
					}
					else if(first < 0)
					{
						first = i;
					}
				}
			}
			return first;
		}
		#endregion

		#region Equip
		/// <summary>
		/// Equips an equipment on a part (-1 for the first part it can be equipped on); the
		/// equipment on the part, on the other parts of a multi part equipment and on the parts
		/// it blocks is unequipped, those parts are linked to or blocked by the part.
		/// </summary>
		/// <param name="partID">The equipment part ID, -1 for the first possible part.</param>
		/// <param name="equip">The equipment.</param>
		/// <param name="fromInventory">The combatant whose inventory the equipment is taken from, or <c>null</c>.</param>
		/// <param name="toInventory">The combatant whose inventory unequipped equipment goes to, or <c>null</c>.</param>
		/// <param name="checkEquipable">If set to <c>true</c> the equip requirements are checked.</param>
		/// <returns><c>true</c> if the equipment was equipped.</returns>
		public bool EquipAccess(int partID, EquipShortcut equip, Combatant fromInventory, Combatant toInventory, bool checkEquipable)
		{
			if(equip == null)
			{
				return false;
			}
			if(partID < 0)
			{
				partID = this.GetEquipPart(equip);
			}
			EquipableOn partSet = null;
			int partSetIndex = 0;
			bool equipable = partID >= 0 && partID < this.parts.Length &&
				equip.Setting.IsEquipableOn(partID, this.owner, out partSet, ref partSetIndex);
			if(partID < 0 || partID >= this.parts.Length || this.IsPartLocked(partID) ||
				(checkEquipable && (!equipable || !equip.CanEquip(this.owner))))
			{
				return false;
			}
			// a multi part equipment takes all its parts, blocked parts are emptied
			List<int> linked = new List<int>();
			List<int> blocked = new List<int>();
			for(int i = 0; partSet != null && i < this.parts.Length; i++)
			{
				if(i != partID && partSet.IsMulti() && i < partSet.equipPart.Length && partSet.equipPart[i])
				{
					linked.Add(i);
				}
				else if(i != partID && i < partSet.blockPart.Length && partSet.blockPart[i])
				{
					blocked.Add(i);
				}
			}
			this.FreePart(partID, toInventory);
			for(int i = 0; i < linked.Count; i++)
			{
				this.FreePart(linked[i], toInventory);
			}
			for(int i = 0; i < blocked.Count; i++)
			{
				this.FreePart(blocked[i], toInventory);
			}
			if(fromInventory != null)
			{
				equip = equip.GetCopy(1) as EquipShortcut;
				fromInventory.Inventory.Remove(equip, 1, false, false);
			}
			equip.InitDurability(this.owner);
			this.parts[partID].Equipment = equip;
			this.parts[partID].PartSetIndex = partSetIndex;
			for(int i = 0; i < linked.Count; i++)
			{
				this.parts[linked[i]].LinkedPartID = partID;
			}
			for(int i = 0; i < blocked.Count; i++)
			{
				this.parts[blocked[i]].BlockedByPartID = partID;
			}
			equip.Equipped(this.owner);
			equip.CheckAbilities(this.owner);
			this.FireChanged();
			return true;
		}

		private void FreePart(int partID, Combatant toInventory)
		{
			this.parts[partID].GetRealPartID(ref partID);
			this.UnequipAccess(partID, toInventory, false, false);
		}

		/// <summary>
		/// Unequips the equipment of a part (a linked or blocked part unequips the equipment it's linked to or blocked by).
		/// </summary>
		/// <param name="partID">The equipment part ID.</param>
		/// <param name="toInventory">The combatant whose inventory the equipment goes to, or <c>null</c>.</param>
		/// <param name="checkLocked">If set to <c>true</c> locked parts, parts that don't allow unequipping and equipment that doesn't fit the inventory aren't unequipped.</param>
		/// <param name="showNotification">If set to <c>true</c> the inventory notification is shown.</param>
		/// <returns><c>true</c> if the equipment was unequipped.</returns>
		public bool UnequipAccess(int partID, Combatant toInventory, bool checkLocked, bool showNotification)
		{
			if(partID >= 0 && partID < this.parts.Length)
			{
				this.parts[partID].GetRealPartID(ref partID);
			}
			if(partID >= 0 && partID < this.parts.Length && this.parts[partID].Equipped &&
				(!checkLocked || (!this.IsPartLocked(partID) && this.parts[partID].CheckAllowUnequip(partID, toInventory))))
			{
				EquipShortcut equip = this.parts[partID].Equipment;
				this.parts[partID].Equipment = null;
				for(int i = 0; i < this.parts.Length; i++)
				{
					if(this.parts[i].LinkedPartID == partID || this.parts[i].BlockedByPartID == partID)
					{
						this.parts[i].LinkedPartID = -1;
					}
				}
				equip.Unequipped(this.owner);
				this.owner.Abilities.ResetEquipmentAbilities();
				for(int i = 0; i < this.parts.Length; i++)
				{
					if(this.parts[i].Equipped)
					{
						this.parts[i].Equipment.CheckAbilities(this.owner);
					}
				}
				if(toInventory != null)
				{
					toInventory.Inventory.Add(equip, showNotification, false, false);
				}
				this.FireChanged();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Unequips an equipment from the part it's equipped on.
		/// </summary>
		/// <param name="equip">The equipment.</param>
		/// <param name="toInventory">The combatant whose inventory the equipment goes to, or <c>null</c>.</param>
		public bool UnequipAccess(EquipShortcut equip, Combatant toInventory)
		{
			for(int i = 0; i < this.parts.Length; i++)
			{
				if(this.parts[i].Equipment == equip)
				{
					return this.UnequipAccess(i, toInventory, false, false);
				}
			}
			return false;
		}

		/// <summary>
		/// Unequips all equipment.
		/// </summary>
		/// <param name="toInventory">The combatant whose inventory the equipment goes to, or <c>null</c>.</param>
		public void UnequipAllAccess(Combatant toInventory)
		{
			for(int i = 0; i < this.parts.Length; i++)
			{
				this.UnequipAccess(i, toInventory, false, false);
			}
		}
		#endregion

		#region Save game
		/// <summary>
		/// Saves the equipment.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			DataObject[] list = new DataObject[this.parts.Length];
			for(int i = 0; i < list.Length; i++)
			{
				list[i] = this.parts[i].SaveGame();
			}
			data.Set("parts", list);
			data.Set("addedParts", this.addedParts.ToArray());
			data.Set("blockedParts", this.blockedParts.ToArray());
			data.Set("blockedViewers", this.blockedViewers.ToArray());
			return data;
		}

		/// <summary>
		/// Loads the equipment.
		/// </summary>
		/// <param name="data">The save data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				int[] tmp = null;
				data.Get("addedParts", out tmp);
				this.addedParts = tmp != null ? new List<int>(tmp) : new List<int>();
				tmp = null;
				data.Get("blockedParts", out tmp);
				this.blockedParts = tmp != null ? new List<int>(tmp) : new List<int>();
				tmp = null;
				data.Get("blockedViewers", out tmp);
				this.blockedViewers = tmp != null ? new List<int>(tmp) : new List<int>();
				DataObject[] list = data.GetFileArray("parts");
				if(list != null)
				{
					for(int i = 0; i < list.Length && i < this.parts.Length; i++)
					{
						this.parts[i].LoadGame(list[i]);
						if(this.parts[i].Equipped)
						{
							this.parts[i].Equipment.Equipped(this.owner);
						}
					}
				}
			}
		}
		#endregion
	}
}
