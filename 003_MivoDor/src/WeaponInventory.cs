/*
 * Handles the weapon part of an inventory, with a size limit equal to the number of configured
 * weapons. Adding or removing weapons can show a notification and print a console line, and it
 * always reports the change through the parent inventory. A weapon's own settings can replace the
 * global notification and console texts.
 */
namespace MivoDor
{
	public class WeaponInventory : EquipmentInventory
	{
		public WeaponInventory(Inventory parent)
			: base(parent)
		{
		}

		/// <summary>
		/// The limit follows the count of configured weapons, so adding weapon definitions raises
		/// it.
		/// </summary>
		protected override int MaxCount { get { return ORK.Weapons.Count; } }
		
		public override void AddNotification(EquipShortcut shortcut, int addedQuantity,
			bool showNotification, bool showConsole)
		{
			// show notification
			if (parent.showNotifications && showNotification)
			{
				// A notification needs both the parent's showNotifications flag and the caller's
				// flag. The weapon's own added notification is used when ownNotifications is set;
				// otherwise the global weaponAdded notification is used.
				if (shortcut.Setting.ownNotifications)
				{
					shortcut.Setting.addedNotification.Show(parent.GetOwner(), shortcut, addedQuantity);
				}
				else {
					ORK.InventorySettings.notifications.weaponAdded.Show(parent.GetOwner(), shortcut, addedQuantity);
				}
			}
			
			// show game console message
			if (showConsole && ORK.ConsoleSettings.displayInventory
			    && ((parent.Owner != null && parent.Owner.Group == ORK.Game.ActiveGroup)
			     || (parent.Group != null && parent.Group == ORK.Game.ActiveGroup)))
			{
				// This point is reached only for an inventory whose owning combatant or group is
				// the active group, with console inventory display enabled. The weapon's own
				// console text is used when ownConsoleAdd is set; otherwise the global one is
				// used.
				if (shortcut.Setting.ownConsoleAdd)
				{
					if (parent.Owner != null)
					{
						// When both an owner and a group are set, the owner combatant is the one
						// printed.
						shortcut.Setting.consoleAdd.Print(parent.Owner, shortcut, shortcut.FormatQuantity(addedQuantity));
					}
					else if (parent.Group != null)
					{
						shortcut.Setting.consoleAdd.Print(parent.Group.GetGroup(), shortcut, shortcut.FormatQuantity(addedQuantity));
					}
				}
				else {
					if (parent.Owner != null)
					{
						ORK.ConsoleSettings.inventoryAddWeapon.Print(parent.Owner, shortcut, shortcut.FormatQuantity(addedQuantity));
					}
					else if (parent.Group != null)
					{
						ORK.ConsoleSettings.inventoryAddWeapon.Print(parent.Group.GetGroup(), shortcut, shortcut.FormatQuantity(addedQuantity));
					}
				}
			}
			
			// Runs whether or not anything was shown, passing the added quantity as a positive
			// change.
			parent.FireChanged(ItemDropType.Weapon, shortcut.ID, shortcut.Level, addedQuantity, shortcut,
				showNotification, showConsole);
		}
		
		public override void RemoveNotification(EquipShortcut shortcut, int removedQuantity,
			bool showNotification, bool showConsole)
		{
			// show notification
			if (parent.showNotifications && showNotification)
			{
				if (shortcut.Setting.ownNotifications)
				{
					shortcut.Setting.removedNotification.Show(parent.GetOwner(), shortcut, removedQuantity);
				}
				else {
					ORK.InventorySettings.notifications.weaponRemoved.Show(parent.GetOwner(), shortcut, removedQuantity);
				}
			}
			
			// show game console message
			if (showConsole && removedQuantity > 0 && ORK.ConsoleSettings.displayInventory
			    && ((parent.Owner != null && parent.Owner.Group == ORK.Game.ActiveGroup)
			    || (parent.Group != null && parent.Group == ORK.Game.ActiveGroup)))
			{
				// Unlike adding, the removal console line also requires a removed quantity above
				// zero. The removal notification has no such check.
				if (shortcut.Setting.ownConsoleRemove)
				{
					if (parent.Owner != null)
					{
						// The owner combatant takes precedence over the group, as when adding.
						shortcut.Setting.consoleRemove.Print(parent.Owner, shortcut, shortcut.FormatQuantity(removedQuantity));
					}
					else if (parent.Group != null)
					{
						shortcut.Setting.consoleRemove.Print(parent.Group.GetGroup(),
						                                     shortcut, shortcut.FormatQuantity(removedQuantity));
					}
				}
				else {
					if (parent.Owner != null)
					{
						ORK.ConsoleSettings.inventoryRemoveWeapon.Print(parent.Owner,
						                                                shortcut, shortcut.FormatQuantity(removedQuantity));
					}
					else if (parent.Group != null)
					{
						ORK.ConsoleSettings.inventoryRemoveWeapon.Print(parent.Group.GetGroup(),
						                                                shortcut, shortcut.FormatQuantity(removedQuantity));
					}
				}
			}
			
			// The quantity is negated, so listeners see a removal as a negative change; removing 2
			// reports -2.
			parent.FireChanged(ItemDropType.Weapon, shortcut.ID, shortcut.Level,
				-removedQuantity, shortcut, showNotification, showConsole);
		}
	}
}
