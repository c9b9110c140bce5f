/*
 * Wraps an item collector component in an Inventory so its items can be listed, taken and written
 * back. The constructor loads the collector's item list into a new inventory. The collector's list
 * is then rebuilt from that inventory in one of two ways. If callCollectionFinished is false, it
 * is rebuilt on every Changed event. If it is true, it is rebuilt only in EventEnded, which also
 * reports that collection finished.
 */
using UnityEngine;
using System.Collections.Generic;

using MivoDor;
using MivoDor.Events;

namespace MivoDor
{
	/// <summary>
	/// The inventory class for an item box collector.
	/// </summary>
	public class ItemBoxCollectorInventory : IItemBoxInventory, IEventStarter
	{
		protected MivoDor.Behaviours.ItemCollector itemBox;
		protected Inventory inventory;
		protected IContent content;
		protected bool callCollectionFinished = false;

		public ItemBoxCollectorInventory(MivoDor.Behaviours.ItemCollector itemBox,
		                                 bool callCollectionFinished)
		{
			this.itemBox = itemBox;
			this.callCollectionFinished = callCollectionFinished;

			this.inventory = new Inventory(this);
			this.inventory.UseAddType = ORK.InventorySettings.itemBoxCollection.useInventoryAddType;
			//add
			this.inventory.Add(this.itemBox.ItemList, false, false);
			//callback
			if (!this.callCollectionFinished)
			{
				// Subscribed only after the initial Add, so filling the inventory from the
				// collector's own list does not immediately write back to it.
				this.inventory.Changed += UpdateItemBox;
			}
		}

		public virtual MivoDor.Behaviours.ItemCollector Collector { get { return this.itemBox; } }

		public virtual Inventory Inventory { get { return this.inventory; } }

		/// <summary>
		/// Gets the content of the item box.
		/// </summary>
		/// <value>The content.</value>
		public virtual IContent Content
		{
			get
			{
				if (this.content == null)
				{
					// Looked up from the collector's game object on first access and cached. A
					// null result is looked up again on the next access.
					this.content = ComponentHelper.GetContent(itemBox.gameObject);
				}
				return this.content;
			}
		}

		public virtual bool UseSpaceLimit { get { return itemBox.useSpaceLimit; } }

		public virtual float GetInventoryLimit()
		{
			return itemBox.spaceLimit;
		}

		public virtual void UpdateItemBox()
		{
			List<IShortcut> list = new List<IShortcut>();
			inventory.GetAll(true, false, true, true,
				true, true, true, true, -1, true, ref list);
			itemBox.SetItemList(list);
		}
		
		public virtual void TakeAll(Combatant combatant)
		{
			List<IShortcut> list = new List<IShortcut>();
			inventory.GetAll(true, false, true, true,
				true, true, true, true, -1, true, ref list);
			
			// An item moves only if the combatant can collect it. The faction transfer runs first,
			// then the item is added to the combatant and only afterwards removed here. Items that
			// cannot be collected stay and trigger a full-inventory notification.
			for (int i = 0; i < list.Count; i++)
			{
				if (combatant.Inventory.CanCollect(list[i], -1))
				{
					if (itemBox.useFaction)
					{
						ShortcutHelper.TakeFromFaction(list[i], itemBox.factionID, combatant.Group.FactionID);
					}
					combatant.Inventory.AddAccess(list[i], itemBox.showNotification, itemBox.showConsole, true);
					inventory.RemoveAccess(list[i], -1, itemBox.showNotification, itemBox.showConsole);
				}
				else {
					ORK.InventorySettings.notifications.full.Show(combatant, list[i], list[i].Quantity);
				}
			}
		}
		
		
		/// <summary>
		/// The conditional relies on Unity's object bool check, so a destroyed collector yields
		/// null instead of its game object.
		/// </summary>
		public virtual GameObject GameObject { get { return itemBox ? itemBox.gameObject : null; } }
		
		public virtual void DontDestroy()
		{
			if (itemBox)
			{
				itemBox.DontDestroy();
			}
		}
		
		
		public virtual void EventEnded()
		{
			if (itemBox)
			{
				// The write-back runs only while the collector still exists, and it comes before
				// CollectionFinished, so the collector sees its final item list.
				UpdateItemBox();
				if (callCollectionFinished)
				{
					itemBox.CollectionFinished(true);
				}
			}
		}
		
		public void OnSceneLoaded()
		{
			if (itemBox)
			{
				itemBox.OnSceneLoaded();
			}
		}
	}
}
