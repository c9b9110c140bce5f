/*
 * Wraps an item box's stored items in an Inventory so they can be handled like any other
 * inventory, and writes each later change back to the box as a fresh item list.
 */
using System.Collections.Generic;

namespace MivoDor
{
	public class ItemBoxInventory : IItemBoxInventory
	{
		protected ItemBoxData itemBox;
		protected Inventory inventory;
		protected IContent content;
		
		public ItemBoxInventory (ItemBoxData itemBox, IContent content)
		{
			this.itemBox = itemBox;
			this.content = content;
			
			this.inventory = new Inventory (this);
			this.inventory.UseAddType = ORK.InventorySettings.itemBoxCollection.useInventoryAddType;
			// The stored items are added before the Changed handler is attached, so this first
			// fill does not call UpdateItemBox.
			this.inventory.Add (this.itemBox.Items, false, false);
			
			this.inventory.Changed += this.UpdateItemBox;
		}

		public virtual Inventory Inventory
		{
			get
			{
				return this.inventory;
			}
		}

		public virtual IContent Content
		{
			get
			{
				return this.content;
			}
		}
		
		public virtual bool UseSpaceLimit
		{
			get
			{
				// A limit of 0 or less counts as no limit.
				return this.itemBox.SpaceLimit > 0;
			}
		}

		public virtual float GetInventoryLimit ()
		{
			return this.itemBox.SpaceLimit;
		}

		public virtual void UpdateItemBox ()
		{
			// update itembox items
			var items = new List<IShortcut> ();
			this.inventory.GetAll (true, false, true, true, true, true, true, true, -1, true, ref items);
			// Replaces the box's list as a whole with a new snapshot of the inventory contents
			// instead of editing it in place.
			this.itemBox.Items = items;
		}
	}
}
