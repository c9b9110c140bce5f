/*
 * Chooses how a shortcut slot is displayed and forwards creation and change registration to the
 * chosen ShortcutSlotDisplay. Create uses empty for a null shortcut, one of four type-specific
 * displays when that type's use flag is on, and assigned in every other case. RegisterChanges and
 * UnregisterChanges always pass through to empty and assigned, and to each type-specific display
 * only while its flag is on, so the flags must be the same at both calls.
 */
using System;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Layout for a shortcut slot.
	/// </summary>
	public class ShortcutSlotLayout : BaseData
	{
		/// <summary>
		/// When false, ability slots fall back to the assigned display; the editor shows the
		/// ability display only while this flag is enabled.
		/// </summary>
		[ORKEditorHelp("Use Ability Slot", "Use a different layout for slots assigned with an ability.\nIf disabled, the 'Assigned Slot' layout will be used for abilities.", "")]
		[ORKEditorInfo("Ability Slot", "Define how slots assigned with an ability will be displayed.\nIf not used, the 'Assigned Slot' layout will be used.", "")]
		public bool useAbility = false;
		
		/// <summary>
		/// No initializer here. Create and the change methods touch it only while useAbility is
		/// true, so it must be set whenever the flag is on. The same holds for item, equipment and
		/// currency.
		/// </summary>
		[ORKEditorInfo(separator = true, endFoldout = true)]
		[ORKEditorLayout("useAbility", true, endCheckGroup = true, autoInit = true)]
		public ShortcutSlotDisplay ability;
		
		[ORKEditorHelp("Use Item Slot", "Use a different layout for slots assigned with an item.\nIf disabled, the 'Assigned Slot' layout will be used for items.", "")]
		[ORKEditorInfo("Item Slot", "Define how slots assigned with an item will be displayed.\nIf not used, the 'Assigned Slot' layout will be used.", "")]
		public bool useItem = false;
		
		[ORKEditorInfo(separator = true, endFoldout = true)]
		[ORKEditorLayout("useItem", true, endCheckGroup = true, autoInit = true)]
		public ShortcutSlotDisplay item;
		
		[ORKEditorHelp("Use Equipment Slot", "Use a different layout for slots assigned with an equipment.\nIf disabled, the 'Assigned Slot' layout will be used for equipment.", "")]
		[ORKEditorInfo("Equipment Slot", "Define how slots assigned with an equipment will be displayed.\nIf not used, the 'Assigned Slot' layout will be used.", "")]
		public bool useEquipment = false;
		
		[ORKEditorInfo(separator = true, endFoldout = true)]
		[ORKEditorLayout("useEquipment", true, endCheckGroup = true, autoInit = true)]
		public ShortcutSlotDisplay equipment;
		
		[ORKEditorHelp("Use Currency Slot", "Use a different layout for slots assigned with a currency.\nIf disabled, the 'Assigned Slot' layout will be used for currencies.", "")]
		[ORKEditorInfo("Currency Slot", "Define how slots assigned with a currency will be displayed.\nIf not used, the 'Assigned Slot' layout will be used.", "")]
		public bool useCurrency = false;
		
		[ORKEditorInfo(separator = true, endFoldout = true)]
		[ORKEditorLayout("useCurrency", true, endCheckGroup = true, autoInit = true)]
		public ShortcutSlotDisplay currency;
		
		/// <summary>
		/// Unlike the type-specific displays, empty and assigned are created here and used whatever
		/// the flags say.
		/// </summary>
		[ORKEditorInfo("Empty Slot", "Define how empty slots will be displayed.", "", endFoldout = true)]
		public ShortcutSlotDisplay empty = new ShortcutSlotDisplay();
		
		[ORKEditorInfo("Assigned Slot", "Define how assigned slots will be displayed.", "", endFoldout = true)]
		public ShortcutSlotDisplay assigned = new ShortcutSlotDisplay();
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ShortcutSlotLayout"/> class.
		/// </summary>
		public ShortcutSlotLayout()
		{
		}
		
		
		/// <summary>
		/// Create the specified settings, box, combatant, shortcut, bounds, index and tooltip.
		/// </summary>
		/// <param name="settings">Settings.</param>
		/// <param name="box">Box.</param>
		/// <param name="combatant">Combatant.</param>
		/// <param name="shortcut">Shortcut.</param>
		/// <param name="bounds">Bounds.</param>
		/// <param name="index">Index.</param>
		/// <param name="tooltip">Tooltip.</param>
		public ShortcutLabel Create(ShortcutHUD settings, 
			GUIBox box, 
			Combatant combatant, 
			IShortcut shortcut, 
			Rect bounds, 
			int index,
			IContent tooltip)
		{
			// A null shortcut always uses the empty display, before any type check.
			if (shortcut == null)
			{
				return this.empty.Create(settings, box, combatant, shortcut, bounds, index, tooltip);
			}
			else
			{
				// An ability shortcut with useAbility false skips its branch and falls through to
				// assigned below. The same happens to any shortcut type not listed here.
				if (shortcut is AbilityShortcut)
				{
					if (this.useAbility == true)
					{
						return this.ability.Create(settings, box, combatant, shortcut, bounds, index, tooltip);
					}
				}
				else if (shortcut is ItemShortcut)
				{
					if (this.useItem == true)
					{
						return this.item.Create(settings, box, combatant, shortcut, bounds, index, tooltip);
					}
				}
				else if (shortcut is EquipShortcut)
				{
					if (this.useEquipment == true)
					{
						return this.equipment.Create(settings, box, combatant, shortcut, bounds, index, tooltip);
					}
				}
				else if (shortcut is MoneyShortcut)
				{
					if (this.useCurrency == true)
					{
						return this.currency.Create(settings, box, combatant, shortcut, bounds, index, tooltip);
					}
				}
				
				// The common exit for types whose flag is off and for unlisted types.
				return this.assigned.Create(settings, box, combatant, shortcut, bounds, index, tooltip);
			}
		}
		
		/// <summary>
		/// Registers the changes.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="notify">Notify.</param>
		public void RegisterChanges(Combatant combatant, Notify notify)
		{
			// With only useItem true, three displays register: empty, item and assigned.
			this.empty.RegisterChanges(combatant, notify);
			
			if (this.useAbility == true)
			{
				this.ability.RegisterChanges(combatant, notify);
			}
			
			if (this.useItem == true)
			{
				this.item.RegisterChanges(combatant, notify);
			}
			
			if (this.useEquipment == true)
			{
				this.equipment.RegisterChanges(combatant, notify);
			}
			
			if (this.useCurrency == true)
			{
				this.currency.RegisterChanges(combatant, notify);
			}
			
			// Assigned registers in every case because it handles every non-null shortcut whose
			// type has no enabled display.
			this.assigned.RegisterChanges(combatant, notify);
		}
		
		/// <summary>
		/// Unregisters the changes.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="notify">Notify.</param>
		public void UnregisterChanges(Combatant combatant, Notify notify)
		{
			// Mirrors RegisterChanges step for step. If a use flag changes between the two calls,
			// a display may be unregistered without having been registered, or may stay
			// registered.
			this.empty.UnregisterChanges(combatant, notify);
			
			if (this.useAbility == true)
			{
				this.ability.UnregisterChanges(combatant, notify);
			}
			
			if (this.useItem == true)
			{
				this.item.UnregisterChanges(combatant, notify);
			}
			
			if (this.useEquipment == true)
			{
				this.equipment.UnregisterChanges(combatant, notify);
			}
			
			if (this.useCurrency == true)
			{
				this.currency.UnregisterChanges(combatant, notify);
			}
			
			this.assigned.UnregisterChanges(combatant, notify);
		}
	}
}
