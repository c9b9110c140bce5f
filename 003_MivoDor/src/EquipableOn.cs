using UnityEngine;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using MivoDor.Behaviours;
using MivoDor.AI;
using MivoDor.Formulas;

namespace MivoDor
{
	/// <summary>
	/// Defines the equipment parts an equipment can be equipped on.
	/// </summary>
	public class EquipableOn : BaseData
	{
		[
			ORKEditorHelp("Equip Type", "Set if the equipment is equipped on one part, or needs multiple parts.\n" +
			              "- Single: The equipment is only equipped on one of the selected equipment parts.\n" +
			              "- Multi: The equipment is equipped on all of the selected equipment parts " +
			              "(e.g. two-handed sword on left and right hand).", ""),
			ORKEditorInfo(isEnumToolbar = true, toolbarWidth=75)
		]
		public EquipType equipType = EquipType.Single;
		[
			ORKEditorHelp("Equipable on", "Select the equipment parts this equipment can be equipped on.", ""),
			ORKEditorInfo(labelText = "Equipable on",
				setWidth = true, fieldWidth = 200),
			ORKEditorArray(ORKDataType.EquipmentParts)
		]
		public bool [] equipPart = new bool [ORK.EquipmentParts.Count];
		[
			ORKEditorHelp("Block Part", "Select the equipment parts this equipment will block when equipped.\n" +
			              "If it's equipped, the equipment on the blocked parts will be unequipped.\n" +
			              "If an equipment is equipped on a blocked part, the equipment blocking the part is unequipped.", ""),
			ORKEditorInfo(labelText = "Block Part",
				setWidth = true, fieldWidth = 200),
			ORKEditorArray(ORKDataType.EquipmentParts)
		]
		public bool [] blockPart = new bool [ORK.EquipmentParts.Count];
		[
			ORKEditorHelp("Block Viewer", "Select the equipment parts this equipment will block " +
			              "equipment viewers when equipped.\n" +
			              "If it's equipped, the 'Equipment Viewer' components on the blocked parts will not " +
			              "display their equipment.", ""),
			ORKEditorInfo(labelText = "Block Equipment Viewer",
				setWidth = true, fieldWidth = 200),
			ORKEditorArray(ORKDataType.EquipmentParts)
		]
		public bool [] blockViewer = new bool [ORK.EquipmentParts.Count];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.EquipableOn"/> class.
		/// </summary>
		public EquipableOn()
		{
		}

		/// <summary>
		/// Determines whether is single.
		/// </summary>
		public bool IsSingle()
		{
			return this.equipType == EquipType.Single;
		}
		/// <summary>
		/// Determines whether is multi.
		/// </summary>
		public bool IsMulti()
		{
			return EquipType.Multi == this.equipType;
		}

		/// <summary>
		/// Determines whether this equipment is equipable on a map of equipment parts' blocked states.
		/// </summary>
		/// <param name="ep">Ep.</param>
		public bool IsEquipable(bool[] ep)
		{
			// Single: any part that is both available and selected is enough; an empty selection
			// yields false.
			if (this.equipType == EquipType.Single)
			{
				for (int t = 0; t < ep.Length; ++t)
				{
					if (ep[t] && this.equipPart[t])
					{
						return true;
					}
				}
				return false;
			}
			// Multi: every selected part must be available; ep must not be longer than equipPart,
			// and with nothing selected this returns true.
			for (int t = 0; t < ep.Length; ++t)
			{
				if (this.equipPart[t] && !ep[t])
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Determines whether the equipment is equipable on a specific part.
		/// </summary>
		/// <returns><c>true</c> if this instance is equipable on the specified partID; otherwise, <c>false</c>.</returns>
		/// <param name="partID">Part I.</param>
		public bool IsEquipableOn(int partID)
		{
			return this.equipPart[partID];
		}
		/// <summary>
		/// Determines whether the equipment is equipable on a specific part.
		/// </summary>
		/// <returns><c>true</c> if this instance is equipable on the specified partID combatant; otherwise, <c>false</c>.</returns>
		/// <param name="partID">Part I.</param>
		/// <param name="combatant">Combatant.</param>
		public bool IsEquipableOn(int partID, Combatant combatant)
		{
			return this.equipPart[partID]
				&& this.CanEquip(combatant)
				&& this.CheckLockedParts(partID, combatant);
		}
		/// <summary>
		/// Determines whether this equipment is blocking a part.
		/// </summary>
		/// <param name="partID">Part I.</param>
		public bool IsBlocked(int partID)
		{
			return this.blockPart[partID];
		}

		/// <summary>
		/// Determines whether this instance is able to equip.
		/// </summary>
		/// <returns><c>true</c> if this instance is able to equip; otherwise, <c>false</c>.</returns>
		/// <param name="combatant">Combatant.</param>
		public bool CanEquip(Combatant combatant)
		{
			return combatant.Equipment.CanEquip(this.equipType, this.equipPart);
		}
		/// <summary>
		/// Checks whether the included parts are locked or would block another locked part.
		/// </summary>
		/// <returns><c>true</c>, if locked parts was checked, <c>false</c> otherwise.</returns>
		/// <param name="combatant">Combatant.</param>
		public bool CheckLockedParts(int partID, Combatant combatant)
		{
			// Multi equipment occupies all its parts, so any locked one rejects it.
			if (this.IsMulti())
			{
				for (int t = 0; t < this.equipPart.Length; ++t)
				{
					if (this.equipPart[t])
					{
						if (combatant.Equipment.IsPartLocked(t))
						{
							return false;
						}
					}
				}
			}
			else
			{
				// A single equipment checks the requested part; an out-of-range ID, e.g. -1, falls
				// back to the first selected part only.
				if (partID >= 0 && partID < this.equipPart.Length)
				{
					if (this.equipPart[partID])
					{
						if (combatant.Equipment.IsPartLocked(partID))
						{
							return false;
						}
					}
				}
				else
				{
					for (int t = 0; t < this.equipPart.Length; ++t)
					{
						if (this.equipPart[t])
						{
							if (combatant.Equipment.IsPartLocked(t))
							{
								return false;
							}
							break;
						}
					}
				}
			}
			// Equipping also clears the blocked parts, so a locked blocked part rejects it too.
			for (int t = 0; t < this.blockPart.Length; ++t)
			{
				if (this.blockPart[t])
				{
					if (combatant.Equipment.IsPartLocked(t))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Checks, if the equipment part allows unequipping.
		/// </summary>
		/// <returns><c>true</c>, if allow unequip was checked, <c>false</c> otherwise.</returns>
		/// <param name="partID">Part I.</param>
		public bool CheckAllowUnequip(int partID)
		{
			if (this.IsMulti())
			{
				for (int t = 0; t < this.equipPart.Length; ++t)
				{
					if (this.equipPart[t] && !ORK.EquipmentParts.Get(t).allowUnequip)
					{
						return false;
					}
				}
			}
			else
			{
				// Same part selection rules as CheckLockedParts: requested part, or the first
				// selected part when the ID is out of range.
				if (partID >= 0 && partID < this.equipPart.Length)
				{
					if (this.equipPart[partID] && !ORK.EquipmentParts.Get(partID).allowUnequip)
					{
						return false;
					}
				}
				else
				{
					for (int t = 0; t < this.equipPart.Length; ++t)
					{
						if (this.equipPart[t])
						{
							if (!ORK.EquipmentParts.Get(t).allowUnequip)
							{
								return false;
							}
							break;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Gets the blocked viewers.
		/// </summary>
		/// <param name="blocked">Blocked.</param>
		public void GetBlockedViewers(ref List<int> blocked)
		{
			for (int t = 0; t < this.blockViewer.Length; ++t)
			{
				if (this.blockViewer[t] && !blocked.Contains(t))
				{
					blocked.Add(t);
				}
			}
		}
	}
}
