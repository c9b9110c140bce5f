/*
 * Specialises the collection for items. Load accepts IDs below the item count, the useable-item
 * queries return typed ItemShortcut lists, and the add and remove notifications use the item's own
 * settings when it has them and global settings otherwise. Console lines are printed only for the
 * player's or the active group's inventory. Both notification methods end by firing the parent's
 * changed event with a signed quantity.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MivoDor
{
	public class ItemInventory: InventoryCollection<ItemShortcut>
	{
		public ItemInventory(Inventory parent) : base(parent)
		{
		}

		protected override int MaxCount
		{
			get
			{
				// Loaded entries need an ID below this count.
				return ORK.Items.Count;
			}
		}

		#region Specific methods

		#region Item usage

		/// <summary>
		/// Builds a new list on each call, holding the entries useable in useIn.
		/// </summary>
		public List<ItemShortcut> GetUseableItems(UseableIn useIn)
		{
			this.UpdateLists();

			List<ItemShortcut> items = new List<ItemShortcut>();

			List<ItemShortcut> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (temp[n].IsUseable(useIn))
				{
					items.Add(temp[n]);
				}
			}
			return items;
		}

		/// <summary>
		/// A negative typeID means any type. Matching here reads TypeID rather than the ItemTypeID
		/// used by the base class queries.
		/// </summary>
		public List<ItemShortcut> GetUseableItemsByType(int typeID, UseableIn useIn, bool checkParent)
		{
			this.UpdateLists();

			if (typeID < 0)
			{
				return this.GetUseableItems(useIn);
			}
			
			List<ItemShortcut> items = new List<ItemShortcut>();
			
			List<ItemShortcut> temp = this.itemList.Values;
			for (int n = 0; n < temp.Count; n++)
			{
				if (temp[n].IsUseable(useIn) 
				    && (temp[n].TypeID == typeID || (checkParent && ORK.ItemTypes.Get(temp[n].TypeID).IsSubTypeOf(typeID))))
				{
					items.Add(temp[n]);
				}
			}

			return items;
		}

		#endregion

		#region Notifications

		/// <summary>
		/// A popup needs both the parent's and the caller's notification flags. A console line
		/// needs IsPlayerOwned and prefers Owner over Group.
		/// </summary>
		public override void AddNotification(ItemShortcut shortcut, int addedQuantity, bool showNotification, bool showConsole)
		{
			if (this.parent.showNotifications && showNotification)
			{
				if (shortcut.Setting.ownNotifications)
				{
					shortcut.Setting.addedNotification.Show(this.parent.GetOwner(), shortcut, addedQuantity);
				}
				else
				{
					ORK.InventorySettings.notifications.itemAdded.Show(this.parent.GetOwner(), shortcut, addedQuantity);
				}
			}
			
			if (showConsole && ORK.ConsoleSettings.displayInventory && this.parent.IsPlayerOwned())
			{
				if (shortcut.Setting.ownConsoleAdd)
				{
					if (this.parent.Owner != null)
					{
						shortcut.Setting.consoleAdd.Print(this.parent.Owner, shortcut, shortcut.FormatQuantity(addedQuantity));
					}
					else if (this.parent.Group != null)
					{
						shortcut.Setting.consoleAdd.Print(this.parent.Group.GetGroup(), shortcut, shortcut.FormatQuantity(addedQuantity));
					}
				}
				else
				{
					if (this.parent.Owner != null)
					{
						ORK.ConsoleSettings.inventoryAddItem.Print(this.parent.Owner, shortcut, shortcut.FormatQuantity(addedQuantity));
					}
					else if (this.parent.Group != null)
					{
						ORK.ConsoleSettings.inventoryAddItem.Print(this.parent.Group.GetGroup(), shortcut, shortcut.FormatQuantity(addedQuantity));
					}
				}
			}
			
			// The added quantity is passed as a positive number.
			this.parent.FireChanged(ItemDropType.Item, shortcut.ID, -1, addedQuantity, shortcut, showNotification, showConsole);
		}

		public override void RemoveNotification(ItemShortcut shortcut, int removedQuantity, bool showNotification, bool showConsole)
		{
			if (this.parent.showNotifications && showNotification)
			{
				if (shortcut.Setting.ownNotifications)
				{
					shortcut.Setting.removedNotification.Show(this.parent.GetOwner(), shortcut, removedQuantity);
				}
				else
				{
					ORK.InventorySettings.notifications.itemRemoved.Show(this.parent.GetOwner(), shortcut, removedQuantity);
				}
			}
			
			// The console is used only when something was removed and the owner's group or the
			// group is the active group. The popup above can still show 0.
			if (showConsole && removedQuantity > 0
			    && ORK.ConsoleSettings.displayInventory
			    && ((this.parent.Owner != null && this.parent.Owner.Group == ORK.Game.ActiveGroup)
			    || (this.parent.Group != null && this.parent.Group == ORK.Game.ActiveGroup)))
			{
				if (shortcut.Setting.ownConsoleRemove)
				{
					if (this.parent.Owner != null)
					{
						shortcut.Setting.consoleRemove.Print(this.parent.Owner, shortcut, shortcut.FormatQuantity(removedQuantity));
					}
					else if (this.parent.Group != null)
					{
						shortcut.Setting.consoleRemove.Print(this.parent.Group.GetGroup(), shortcut, shortcut.FormatQuantity(removedQuantity));
					}
				}
				else
				{
					if (this.parent.Owner != null)
					{
						ORK.ConsoleSettings.inventoryRemoveItem.Print(this.parent.Owner, shortcut, shortcut.FormatQuantity(removedQuantity));
					}
					else if (this.parent.Group != null)
					{
						ORK.ConsoleSettings.inventoryRemoveItem.Print(this.parent.Group.GetGroup(), shortcut, shortcut.FormatQuantity(removedQuantity));
					}
				}
			}
			
			// The quantity is negated so that listeners can tell a removal from an add.
			this.parent.FireChanged(ItemDropType.Item, shortcut.ID, -1, -removedQuantity, 
			                        shortcut, showNotification, showConsole);
		}

		#endregion

		#endregion
	}
}
