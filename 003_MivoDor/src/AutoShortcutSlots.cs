/*
 * Places shortcuts automatically into a fixed slot range of a combatant's own shortcut list or of
 * its group's shared list, and closes gaps in that range. CheckShortcut filters a shortcut by kind
 * and optional type limits. AutoAdd and AutoAddGroup put it into the first empty slot, scanning
 * from the start or from the end. AutoArrange and AutoArrangeGroup pull matching shortcuts forward
 * into gaps. isGroupShortcut decides which pair acts, and the other pair returns without doing
 * anything.
 */
using System;
using ORK = MivoDor.ORK;
using MivoDor.Combatants;

namespace MivoDor
{
	public class AutoShortcutSlots : BaseData
	{
		/// <summary>
		/// Read only when limitAbilityType is set. An entry matches a shortcut's type directly or
		/// as a parent type, through CheckAbilityType.
		/// </summary>
		[ORKEditorHelp("Ability Type", "Select the abilit type that will be used.", "")]
		[ORKEditorInfo(ORKDataType.AbilityType, noAutoAdd = true)]
		[
		ORKEditorArray(false, "Add Ability Type", "Adds an ability type that will be used.", 
		               "", "Remove", "Removes the ability type.", "", isHorizontal = true)
		]
		[ORKEditorLayout("limitAbilityType", true, endCheckGroup = true, endGroups = 2, autoInit = true)]
		public int[]	abilityType;
		
		[ORKEditorHelp("Item Type", "Select the item type that will be used.", "")]
		[ORKEditorInfo(ORKDataType.ItemType, noAutoAdd = true)]
		[
		ORKEditorArray(false, "Add Item Type", "Adds an item type that will be used.", 
		               "", "Remove", "Removes the item type.", "", isHorizontal = true)
		]
		[ORKEditorLayout("limitItemType", true, endCheckGroup = true, endGroups = 2, autoInit = true)]
		public int[]	itemType;
		
		
		/// <summary>
		/// Selects the group methods (AutoAddGroup, AutoArrangeGroup) when true, or the combatant
		/// methods (AutoAdd, AutoArrange) when false.
		/// </summary>
		[ORKEditorHelp("Group Shortcut", "Use the group shortcuts of the combatant's group.\n" +
			"If disabled, the combatant's individual shortcuts will be used.", "")]
		public bool		isGroupShortcut = false;
		
		[ORKEditorHelp("Shortcut List Index", "The index of the shortcut list.\n" +
			"0 is the first list, 1 the second list, etc.\nSet to -1 to use the currently active shortcut list.", "")]
		[ORKEditorLimit(-1, false)]
		public int	listIndex = 0;
		
		[ORKEditorHelp("Slot Start Index", "The index of the shortcut slot the auto shortcuts start.", "")]
		[ORKEditorLimit(0, false)]
		public int	startIndex = 0;
		
		/// <summary>
		/// The range is inclusive at both ends, so startIndex 2 with endIndex 4 covers three slots.
		/// </summary>
		[ORKEditorHelp("Slot End Index", "The index of the shortcut slot the auto shortcuts end.", "")]
		[ORKEditorLimit("startIndex", false)]
		public int	endIndex = 0;
		
		/// <summary>
		/// Sets the scan direction for both adding and arranging, so arranged shortcuts gather at
		/// the end of the range instead of the start.
		/// </summary>
		[ORKEditorHelp("Inverse Order", "Inverse the slot order, i.e. slots will be used end index to start index.\n" +
			"If disabled, the slots will be used from start index to end index.", "")]
		public bool		inverseOrder = false;
		
		[ORKEditorHelp("Active Abilities", "Active abilities are used by this auto shortcuts.", "")]
		[ORKEditorInfo(separator=true, labelText = "Used Shortcuts")]
		public bool		useActiveAbilities = true;
		
		[ORKEditorHelp("Passive Abilities", "Passive abilities are used by this auto shortcuts.", "")]
		public bool		usePassiveAbilities = false;
		
		[ORKEditorHelp("Useable Items", "Useable items are used by this auto shortcuts.", "")]
		public bool		useUseableItems = true;
		
		[ORKEditorHelp("Unusable Items", "Not useable items are used by this auto shortcuts.", "")]
		public bool		useUnuseableItems = false;

		[ORKEditorHelp("Weapons", "Weapons are used by this auto shortcuts.", "")]
		public bool		useWeapons = false;

		[ORKEditorHelp("Armors", "Armors are used by this auto shortcuts.", "")]
		public bool		useArmors = false;

		[ORKEditorHelp("Currency", "Currencies are used by this auto shortcuts.", "")]
		public bool		useCurrency = false;
		

		/// <summary>
		/// The editor shows this only when active or passive abilities are enabled, and otherwise
		/// resets it to false.
		/// </summary>
		[ORKEditorHelp("Limit Ability Type", "Limit the used abilites to defined ability types.", "")]
		[ORKEditorInfo(separator=true, labelText = "Ability Type Settings")]
		[ORKEditorLayout(
			new string[]{"useActiveAbilities", "usePassiveAbilities"}, 
			new object[]{true, true}, 
			needed = Needed.One, 
			setDefault = true, defaultValue = false)]
		public bool		limitAbilityType = false;
		
		[ORKEditorHelp("Limit Item Type", "Limit the used items to defined item types.", "")]
		[ORKEditorInfo(separator=true, labelText = "Item Type Settings")]
		[ORKEditorLayout(
			new string[]{
				"useUseableItems", "useUnuseableItems", 
				"useWeapons", "useArmors", "useCurrency"}, 
			new object[]{true, true, true, true, true}, 
			needed = Needed.One, 
			setDefault = true, defaultValue = false)]
		public bool		limitItemType = false;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.AutoShortcutSlots"/> class.
		/// </summary>
		public AutoShortcutSlots()
		{}

		/// <summary>
		/// Checks the shortcut.
		/// </summary>
		private bool	CheckShortcut(IShortcut shortcut)
		{
			if(shortcut is AbilityShortcut)
			{
				// An ability that is not usable in context None is counted as active, and one that
				// is usable there as passive. Each of the two kinds has its own flag.
				if(shortcut.IsUseable(UseableIn.None))
				{
					return (usePassiveAbilities && (!limitAbilityType || CheckAbilityType(shortcut.TypeID)));
				}
				else
				{
					return (useActiveAbilities && (!limitAbilityType || CheckAbilityType(shortcut.TypeID)));
				}
			}
			else if(shortcut is ItemShortcut)
			{
				if(shortcut.IsUseable(UseableIn.None))
				{
					return (useUnuseableItems && (!limitItemType || CheckItemType(shortcut.TypeID)));
				}
				else
				{
					return (useUseableItems && (!limitItemType || CheckItemType(shortcut.TypeID)));
				}
			}
			else if(shortcut is EquipShortcut)
			{
				// Equipment that is neither a weapon nor an armor falls through to the final
				// false.
				EquipShortcut	equip = (EquipShortcut)shortcut;
				if(equip.IsType(EquipSet.Weapon))
				{
					return (useWeapons && (!limitItemType || CheckItemType(shortcut.TypeID)));
				}
				else if(equip.IsType(EquipSet.Armor))
				{
					return (useArmors && (!limitItemType || CheckItemType(shortcut.TypeID)));
				}
			}
			else if(shortcut is MoneyShortcut)
			{
				return (useCurrency && (!limitItemType || CheckItemType(shortcut.TypeID)));
			}
			// Any shortcut class other than the four checked above is rejected.
			return false;
		}
		/// <summary>
		/// Checks if the ability type is one of the to use types.
		/// </summary>
		private bool	CheckAbilityType(int typeID)
		{
			if(null != abilityType)
			{
				for(int i = 0; i < abilityType.Length; ++i)
				{
					// With a null or empty abilityType array the loop finds nothing, so turning
					// the limit on without listing any types rejects every ability.
					if(abilityType[i] == typeID || ORK.AbilityTypes.Get(typeID).IsSubTypeOf(abilityType[i]))
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Checks if the item type is one of the to use types.
		/// </summary>
		private bool	CheckItemType(int typeID)
		{
			if(null != itemType)
			{
				for(int i = 0; i < itemType.Length; ++i)
				{
					// Matches the same way as CheckAbilityType, but against the item type list.
					// Item, equipment and currency shortcuts all share this list.
					if(itemType[i] == typeID || ORK.ItemTypes.Get(typeID).IsSubTypeOf(itemType[i]))
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Adds the specified shortcut.
		/// </summary>
		public bool					AutoAdd(Combatant combatant, IShortcut shortcut)
		{
			//only for combatants
			if(!isGroupShortcut && CheckShortcut(shortcut))
			{
				// No list at listIndex means nothing is added.
				CombatantShortcutList	list = combatant.Shortcuts.GetList(listIndex);
				// A shortcut already anywhere in the list is not placed a second time, even if it
				// sits outside the range.
				if(null != list && !list.Contains(shortcut))
				{
					if(inverseOrder)
					{
						//inverse order
						for(int index = endIndex; index >= startIndex; --index)
						{
							// The first empty slot in scan order wins. Example: range 2 to 4 with
							// slot 2 filled and slots 3 and 4 empty places the shortcut at 3, or
							// at 4 when inverseOrder is set.
							if(null == list[index])
							{
								list[index] = shortcut;
								return true;
							}
						}
					}
					else
					{
						for(int index = startIndex; index <= endIndex; ++index)
						{
							if(null == list[index])
							{
								list[index] = shortcut;
								return true;
							}
						}
					}
				}
			}
			// Reached when the filter fails, the list is missing, the shortcut is already present
			// or every slot in the range is filled.
			return false;
		}
		/// <summary>
		/// Adds the specified shortcut.
		/// </summary>
		public bool					AutoAddGroup(GroupShortcutSlot shortcut)
		{
			//only for groups
			if(isGroupShortcut && CheckShortcut(shortcut.Shortcut))
			{
				// The group list comes from the owner's group, and the duplicate check takes the
				// owner together with the shortcut.
				GroupShortcutList		list = shortcut.Owner.Group.Shortcuts.GetList(listIndex);
				if(null != list && !list.Contains(shortcut.Owner, shortcut.Shortcut))
				{
					if(inverseOrder)
					{
						//inverse order
						for(int index = endIndex; index >= startIndex; --index)
						{
							if(null == list[index])
							{
								// The whole slot is stored, so the owner stays attached to the
								// shortcut.
								list[index] = shortcut;
								return true;
							}
						}
					}
					else
					{
						for(int index = startIndex; index <= endIndex; ++index)
						{
							if(null == list[index])
							{
								list[index] = shortcut;
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Rearrange the shortcut lists.
		/// </summary>
		public void					AutoArrange(Combatant combatant)
		{
			// only for combatants
			if(!isGroupShortcut)
			{
				CombatantShortcutList	list = combatant.Shortcuts.GetList(listIndex);
				
				if(null != list)
				{
					if(inverseOrder)
					{
						// inverse order
						for(int index = endIndex; index >= startIndex; --index)
						{
							// Walks from the end. Each empty slot takes the nearest matching
							// shortcut below it, so matches collect at endIndex.
							if(null == list[index])
							{
								for(int second = index - 1; second >= startIndex; --second)
								{
									IShortcut	shortcut = list[second];
									if(null != shortcut && CheckShortcut(shortcut))
									{
										list[index] = shortcut;
										list[second] = null;
										break;
									}
								}
							}
						}
					}
					else
					{
						// default
						for(int index = startIndex; index <= endIndex; ++index)
						{
							// Example: range 0 to 3 holding A, empty, B, empty. Index 1 takes B
							// from index 2, giving A, B, empty, empty. Index 2 then searches index
							// 3, finds nothing and stays empty.
							if(null == list[index])
							{
								for(int second = index + 1; second <= endIndex; ++second)
								{
									IShortcut	shortcut = list[second];
									// Shortcuts that fail CheckShortcut are never moved. A later
									// matching shortcut can be pulled past them into an earlier
									// gap.
									if(null != shortcut && CheckShortcut(shortcut))
									{
										list[index] = shortcut;
										// Clearing the source slot moves the shortcut rather than
										// copying it. That empty source slot can then be filled
										// when the outer loop reaches it.
										list[second] = null;
										break;
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Rearrange the group shortcut lists.
		/// </summary>
		public void					AutoArrangeGroup(Combatant combatant)
		{
			// only for groups
			if(isGroupShortcut)
			{
				// Unlike AutoAddGroup, this takes the group directly from the passed combatant.
				GroupShortcutList	list = combatant.Group.Shortcuts.GetList(listIndex);
				
				if(null != list)
				{
					if(inverseOrder)
					{
						// inverse order
						for(int index = endIndex; index >= startIndex; --index)
						{
							if(null == list[index])
							{
								for(int second = index - 1; second >= startIndex; --second)
								{
									GroupShortcutSlot	slot = list[second];
									// The filter checks the wrapped shortcut, but the whole slot
									// is moved, so its owner stays with it.
									if(null != slot && CheckShortcut(slot.Shortcut))
									{
										list[index] = slot;
										list[second] = null;
										break;
									}
								}
							}
						}
					}
					else
					{
						// default
						for(int index = startIndex; index <= endIndex; ++index)
						{
							if(null == list[index])
							{
								for(int second = index + 1; second <= endIndex; ++second)
								{
									GroupShortcutSlot	slot = list[second];
									if(null != slot && CheckShortcut(slot.Shortcut))
									{
										list[index] = slot;
										list[second] = null;
										break;
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
