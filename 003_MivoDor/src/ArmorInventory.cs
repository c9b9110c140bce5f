namespace MivoDor
{
	/// <summary>
	/// Armor inventory.
	/// </summary>
	public class ArmorInventory : EquipmentInventory
	{
		/// <summary>
		/// Initializes a new instance of the ArmorInventory class.
		/// </summary>
		/// <param name="parent">The parent Inventory.</param>
		public ArmorInventory(Inventory parent) : base(parent)
		{}
		
		#region Content

		/// <summary>
		/// Gets the maximum amount of shortcuts for this collection.
		/// </summary>
		/// <value>The maximum amount of shortcuts for this collection</value>
		protected override int MaxCount
		{
			// Caps the collection at the number of armours defined in the project.
			get { return ORK.Armors.Count; }
		}
		
		#endregion
		
		#region Add/Remove
		
		/// <summary>
		/// Adds the notification for adding the shortcut.
		/// </summary>
		/// <param name="shortcut">The shortcut.</param>
		/// <param name="addedQuantity">The added quantity.</param>
		/// <param name="showNotification">If set to <c>true</c> shows the notification.</param>
		/// <param name="showConsole">If set to <c>true</c> shows the console print.</param>
		public override void AddNotification(EquipShortcut shortcut, int addedQuantity,
		                                     bool showNotification, bool showConsole)
		{
			if (this.parent.showNotifications == true && showNotification == true)
			{
				if (shortcut.Setting.ownNotifications == true)
				{
					// Notices get the inventory's owner and the whole shortcut, so they can show
					// level and quantity.
					shortcut.Setting.addedNotification.Show(this.parent.GetOwner(), shortcut, addedQuantity);
				}
				else
				{
					ORK.InventorySettings.notifications.armorAdded.Show(this.parent.GetOwner(), shortcut, addedQuantity);
				}
			}
			
			// Console output only appears for an inventory owned by a member of the active group
			// or by the active group itself.
			if (showConsole == true && ORK.ConsoleSettings.displayInventory == true &&
			    (
					(this.parent.Owner != null && this.parent.Owner.Group == ORK.Game.ActiveGroup) ||
					(this.parent.Group != null && this.parent.Group == ORK.Game.ActiveGroup)
				 ))
			{
				if (shortcut.Setting.ownConsoleAdd == true)
				{
					// An owner takes precedence over a group when both are set.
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
						ORK.ConsoleSettings.inventoryAddArmor.Print(this.parent.Owner, shortcut, shortcut.FormatQuantity(addedQuantity));
					}
					else if (this.parent.Group != null)
					{
						ORK.ConsoleSettings.inventoryAddArmor.Print(this.parent.Group.GetGroup(), shortcut, shortcut.FormatQuantity(addedQuantity));
					}
				}
			}
			
			// Unlike the AI inventories, the shortcut's level goes with the change event and no
			// type-list flag is set here.
			this.parent.FireChanged(ItemDropType.Armor, shortcut.ID, shortcut.Level, addedQuantity, shortcut,
			                        showNotification, showConsole);
		}
		
		/// <summary>
		/// Removes the notification for removing the shortvut
		/// </summary>
		/// <param name="shortcut">The shortcut.</param>
		/// <param name="removedQuantity">The removedQuantity.</param>
		/// <param name="showNotification">If set to <c>true</c> shows the notification.</param>
		/// <param name="showConsole">If set to <c>true</c> shows the console print.</param>
		public override void RemoveNotification(EquipShortcut shortcut, int removedQuantity,
		                                        bool showNotification, bool showConsole)
		{
			if (this.parent.showNotifications == true && showNotification == true)
			{
				if (shortcut.Setting.ownNotifications == true)
				{
					shortcut.Setting.removedNotification.Show(this.parent.GetOwner(), shortcut, removedQuantity);
				}
				else
				{
					ORK.InventorySettings.notifications.armorRemoved.Show(this.parent.GetOwner(), shortcut, removedQuantity);
				}
			}
			
			// Unlike the notice above, the console line is skipped when nothing was removed.
			if (showConsole == true && removedQuantity > 0 && ORK.ConsoleSettings.displayInventory == true &&
			    (
					(this.parent.Owner != null && this.parent.Owner.Group == ORK.Game.ActiveGroup) ||
					(this.parent.Group != null && this.parent.Group == ORK.Game.ActiveGroup)
				 ))
			{
				if (shortcut.Setting.ownConsoleRemove == true)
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
						ORK.ConsoleSettings.inventoryRemoveArmor.Print(this.parent.Owner, shortcut, shortcut.FormatQuantity(removedQuantity));
					}
					else if (this.parent.Group != null)
					{
						ORK.ConsoleSettings.inventoryRemoveArmor.Print(this.parent.Group.GetGroup(), shortcut, shortcut.FormatQuantity(removedQuantity));
					}
				}
			}
			
			// Passed as a negative change, so listeners can tell removal from addition by sign.
			this.parent.FireChanged(ItemDropType.Armor, shortcut.ID, shortcut.Level, -removedQuantity, shortcut,
			                        showNotification, showConsole);
		}
		
		#endregion
	}
}
