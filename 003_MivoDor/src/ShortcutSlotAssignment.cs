/*
 * Builds a shortcut from a configured type and its per-type settings, places it in a combatant's
 * shortcut slot, and can later test whether that slot still holds a matching shortcut. Assign and
 * Check mirror each other branch by branch over the same ShortcutType values, so a new type needs
 * a branch in both. The slot is loaded from saved data in SetData. Check compares against the
 * combatant returned by the slot, not the one passed in. GetInfoText produces a short "slot ==
 * content" summary for display.
 */
using System;
using MivoDor.AI;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Assigns a shortcut to a slot.
	/// </summary>
	public class ShortcutSlotAssignment : BaseData
	{
		/// <summary>
		/// The settings of the grid move shortcut.
		/// Only used if the shortcut type is 'GridMove'.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="AI Grid Move")]
		[ORKEditorLayout("type", ShortcutType.GridMove, endCheckGroup=true, autoInit=true)]
		public GridMoveSettings gridMove;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="T:MivoDor.ShortcutSlotAssignment"/> class.
		/// </summary>
		public ShortcutSlotAssignment()
		{
			// Defaults give an Empty shortcut. attackIndex 0 points at the first base attack. Both
			// use-ability flags are on, so attack and counter shortcuts by default take the
			// combatant's ability instead of a link.
			this.slot = new ShortcutSlot();
			this.type = ShortcutType.Empty;
			this.itemID = 0;
			this.weaponID = 0;
			this.armorID = 0;
			this.currencyID = 0;
			this.abilityID = 0;
			// Level starts at 1, the minimum the editor allows for this field.
			this.level = 1;
			this.attackIndex = 0;
			this.attackUseAbility = true;
			this.counterUseAbility = true;
			this.useCenter = false;
		}
		
		/// <summary>
		/// The shortcut slot (start type).
		/// </summary>		
		public ShortcutSlot slot;
		/// <summary>
		/// The type of the shortcut.
		/// </summary>
		[ORKEditorHelp("Shortcut Type", 
		               "Select the type of the shotcut:" +
		               "\n- Empty: No shortcut." +
		               "\n- Item: An item." +
		               "\n- Weapon: A weapon." +
		               "\n- Armor: An armor." + 
		               "\n- Money: A currency (money)." +
		               "\n- Ability: An ability." +
		               "\n- Attack: The base attack of the combatant." +
		               "\n- Counter Attack: The counter attack of the combatant." +
		               "\n- Defend: The defend command." +
		               "\n- Escape: The escape command." +
		               "\n- None: The none command (end turn)." +
		               "\n- Grid Move: The grid move command." +
		               "\n- Grid Orientation: The grid orientation command." +
		               "\n- Grid Examine: The grid examine command (player group members only).", "")]
		public ShortcutType type;
		/// <summary>
		/// The item ID. Used if <see cref="type"/> equals Item.
		/// </summary>
		[ORKEditorHelp("Item", "Select the item that will be used.", ""), 
		 ORKEditorInfo(ORKDataType.Item),
		 ORKEditorLayout("type", ShortcutType.Item, endCheckGroup=true)]
		public int itemID;
		/// <summary>
		/// The weapon ID. Used if <see cref="type"/> equals Weapon.
		/// </summary>
		[ORKEditorHelp("Weapon", "Select the weapon that will be used.", "")]
		[ORKEditorLayout("type", ShortcutType.Weapon, endCheckGroup=true)]
		public int weaponID;
		/// <summary>
		/// The armor ID. Used if <see cref="type"/> equals Armor.
		/// </summary>
		[ORKEditorHelp("Armor", "Select the armor that will be used.", "")]
		[ORKEditorLayout("type", ShortcutType.Armor, endCheckGroup=true)]
		public int armorID;
		/// <summary>
		/// The currency ID. Used if <see cref="type"/> equals Money.
		/// </summary>
		[ORKEditorHelp("Currency", "Select the currency that will be used.", "")]
		[ORKEditorLayout("type", ShortcutType.Money, endCheckGroup=true)]
		public int currencyID;
		/// <summary>
		/// The ability ID. Used if <see cref="type"/> equals Ability.
		/// </summary>
		[ORKEditorHelp("Ability", "Select the ability that will be used.", ""), 
		 ORKEditorInfo(ORKDataType.Ability),
		 ORKEditorLayout("type", ShortcutType.Ability, endCheckGroup=true)]
		public int abilityID;
		/// <summary>
		/// The shortcut level (equipment and ability only).
		/// </summary>
		[ORKEditorHelp("Level", "The level that will be used.", ""), 
		 ORKEditorLimit(1, false)]
		public int level;
		/// <summary>
		/// The base attack index. Used if <see cref="type"/> equals Attack.
		/// </summary>
		[ORKEditorHelp("Attack Index", 
		               "Define the index of the base attack that will be used, e.g.:" +
		               "\n- -1: The current base attack." +
		               "\n- 0: Index of the first base attack." +
		               "\n- 1: Index of the second base attack.", "")]
		[ORKEditorLayout("type", ShortcutType.Attack),
		ORKEditorLimit(-1, false)]
		public int attackIndex;
		/// <summary>
		/// Check if <see cref="type"/> equals Attack, Use the ability of the base attack.
		/// </summary>
		[ORKEditorHelp("Use Attack Ability", 
		               "Use the ability of the base attack, i.e. a shortcut of the ability currently used for the attack." +
		               "\nIf disabled, only a link to the base attack of the defined index is used, i.e. it'll change if the" +
		               " base attack of that index also changes (e.g. when equipping a weapon overriding the base attack).", "")]
		[ORKEditorLayout(endCheckGroup=true)]
		public bool attackUseAbility;
		/// <summary>
		/// Check if <see cref="type"/> equals CounterAttack, Use the ability of the counter attack.
		/// </summary>
		[ORKEditorHelp("Use Counter Ability", 
		               "Use the ability of the counter attack, i.e. a shortcut of the ability currently used for the counter." +
		               "\nIf disabled, only a link to the counter attack is used, i.e. it'll change if the counter attack also" +
		               " changes (e.g. when equipping a weapon overriding the counter attack).", "")]
		[ORKEditorLayout("type", ShortcutType.CounterAttack, endCheckGroup=true)]
		public bool counterUseAbility;
		/// <summary>
		/// Check if <see cref="type"/> equals GridOrientation, Use center position when multiple targets are available.
		/// </summary>
		[ORKEditorHelp("Use Center", 
		               "Use the center position when multiple targets are available." +
		               "\nIf disabled, the first available target will be used.", "")]
		[ORKEditorInfo(separator=true, labelText="AI Grid Orientation")]
		[ORKEditorLayout("type", ShortcutType.GridOrientation, endCheckGroup=true)]
		public bool useCenter;
		
		/// <summary>
		/// Sets the data.
		/// Use <see cref="IData.GetData()"/> to save this data.
		/// </summary>
		/// <returns>The data.</returns>
		/// <param name="data">The data.</param>
		public override void SetData (DataObject data)
		{
			// The base call loads the serialized fields first. The slot is only reloaded when the
			// data carries an "index" key; otherwise it keeps the instance created in the
			// constructor.
			base.SetData (data);
			
			if (data.Contains<int>("index"))
			{
				this.slot.SetData (data);
			}
		}
		
		/// <summary>
		/// Assigns the shortcut to the slot.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void Assign (Combatant combatant)
		{
			// Holds the shortcut chosen by the branches below. It stays null for Empty and for any
			// type no branch handles, and that null is still passed to the slot.
			IShortcut shortcut = null;
			
			if (this.type == ShortcutType.Empty)
			{
				shortcut = null;
			}
			else if (ShortcutType.Item == this.type)
			{
				// Item and money shortcuts are always created with a quantity of 1.
				shortcut = new ItemShortcut (this.itemID, 1);
			}
			else if (ShortcutType.Weapon == this.type)
			{
				// Weapon and armor differ only in the EquipSet passed; both use the shared level
				// field.
				shortcut = new EquipShortcut (EquipSet.Weapon, this.weaponID, this.level, 1);
			}
			else if (ShortcutType.Armor == this.type)
			{
				shortcut = new EquipShortcut (EquipSet.Armor, this.armorID, this.level, 1);
			}
			else if (ShortcutType.Money == this.type)
			{
				shortcut = new MoneyShortcut (this.currencyID, 1);
			}
			else if (ShortcutType.Ability == this.type)
			{
				// Ability shortcuts use the shared level field and start with AbilityState.None.
				shortcut = new AbilityShortcut (this.abilityID, this.level, AbilityState.None);
			}
			else if (ShortcutType.Attack == this.type)
			{
				if (this.attackUseAbility)
				{
					// An index of -1 selects the combatant's current base attack; any other index
					// selects that base attack. The combatant's ability shortcut is taken as it is
					// at assignment time.
					shortcut = this.attackIndex == -1 ? combatant.Abilities.GetCurrentBaseAttack() : combatant.Abilities.GetBaseAttack(this.attackIndex);
				}
				else
				{
					// Without the ability flag, a link object is stored instead. It keeps the
					// combatant and the index, so it follows whatever base attack that index holds
					// later.
					shortcut = new AbilityLinkShortcut(combatant, ShortcutAbilityLinkType.BaseAttack, this.attackIndex);
				}
			}
			else if (ShortcutType.CounterAttack == this.type)
			{
				if (this.counterUseAbility)
				{
					shortcut = combatant.Abilities.GetCounterAttack();
				}
				else
				{
					// Counter links always use index -1, because a combatant has a single counter
					// attack.
					shortcut = new AbilityLinkShortcut(combatant, ShortcutAbilityLinkType.CounterAttack, -1);
				}
			}
			else if (ShortcutType.Defend == this.type)
			{
				// Defend, Escape, None and Grid Examine reuse the instances already held by the
				// combatant's shortcut collection instead of creating new ones.
				shortcut = combatant.Shortcuts.DefendShortcut;
			}
			else if (ShortcutType.Escape == this.type)
			{
				shortcut = combatant.Shortcuts.EscapeShortcut;
			}
			else if (ShortcutType.None == this.type)
			{
				shortcut = combatant.Shortcuts.NoneShortcut;
			}
			else if (ShortcutType.GridMove == this.type)
			{
				// The grid move shortcut is created lazily, once per combatant. If one already
				// exists, it is reused, and this assignment's gridMove settings are not applied to
				// it.
				if (combatant.Shortcuts.GridMoveShortcut == null)
				{
					combatant.Shortcuts.GridMoveShortcut = new GridMoveShortcut(this.gridMove);
				}
				shortcut = combatant.Shortcuts.GridMoveShortcut;
			}
			else if (ShortcutType.GridOrientation == this.type)
			{
				if (combatant.Shortcuts.GridOrientationShortcut == null)
				{
					// Same lazy creation as grid move: an existing orientation shortcut keeps its
					// own useCenter value.
					combatant.Shortcuts.GridOrientationShortcut = new GridOrientationShortcut(this.useCenter);
				}
				shortcut = combatant.Shortcuts.GridOrientationShortcut;
			}
			else if (ShortcutType.GridExamine == this.type)
			{
				shortcut = combatant.Shortcuts.GridExamineShortcut;
			}
			
			// Every branch ends here, so the slot is always overwritten, even with null for Empty.
			this.slot.SetShortcut (combatant, shortcut);
		}
		
		/// <summary>
		/// Check if the shotcut set up here matches.
		/// </summary>
		/// <returns><c>true</c>, if it matches.</returns>
		/// <param name="combatant">Combatant.</param>
		public bool Check (Combatant combatant)
		{
			// Filled by GetShortcut. The attack and counter branches resolve expected abilities on
			// this combatant, not on the one passed in.
			Combatant user = null;
			
			IShortcut shortcut = this.slot.GetShortcut (combatant, out user);
			
			// Each branch returns false on the first mismatch and otherwise falls through to the
			// final return true. Empty and the grid branches return directly.
			if (this.type == ShortcutType.Empty)
			{
				return (shortcut == null);
			}
			else if (ShortcutType.Item == this.type)
			{
				// The type test comes first, so a null slot content fails before ID is read.
				if (!(shortcut is ItemShortcut))
				{
					return false;
				}
				if (shortcut.ID != this.itemID)
				{
					return false;
				}
			}
			else if (ShortcutType.Weapon == this.type)
			{
				if (!(shortcut is EquipShortcut && ((EquipShortcut) shortcut).IsType(EquipSet.Weapon)))
				{
					return false;
				}
				if (shortcut.ID != this.weaponID)
				{
					return false;
				}
				// The level test is a minimum. With level 2 configured, a shortcut at level 3
				// passes and one at level 1 fails.
				if (((EquipShortcut) shortcut).Level < this.level)
				{
					return false;
				}
			}
			else if (ShortcutType.Armor == this.type)
			{
				// The armor branch repeats the weapon checks, but it requires EquipSet.Armor and
				// armorID.
				if (!(shortcut is EquipShortcut && ((EquipShortcut) shortcut).IsType(EquipSet.Armor)))
				{
					return false;
				}
				if (shortcut.ID != this.armorID)
				{
					return false;
				}
				if (((EquipShortcut) shortcut).Level < this.level)
				{
					return false;
				}
			}
			else if (ShortcutType.Money == this.type)
			{
				if (!(shortcut is MoneyShortcut))
				{
					return false;
				}
				if (shortcut.ID != this.currencyID)
				{
					return false;
				}
			}
			else if (ShortcutType.Ability == this.type)
			{
				// Ability matching also uses the minimum-level rule. It does not compare
				// AbilityState.
				if (!(shortcut is AbilityShortcut))
				{
					return false;
				}
				if (shortcut.ID != this.abilityID)
				{
					return false;
				}
				if (((AbilityShortcut) shortcut).Level < this.level)
				{
					return false;
				}
			}
			else if (ShortcutType.Attack == this.type)
			{
				if (this.attackUseAbility)
				{
					// The expected attack is resolved again from the user's current abilities. A
					// slot filled earlier therefore stops matching if the base attack at that
					// index has changed since.
					var abilityShortcut = 
						this.attackIndex == -1 ? user.Abilities.GetCurrentBaseAttack() :
						user.Abilities.GetBaseAttack(this.attackIndex);
					if (!(shortcut is AbilityShortcut))
					{
						return false;
					}
					// The stored shortcut must also be flagged as a base attack, so a plain
					// ability with the same ID does not count.
					if (!((AbilityShortcut) shortcut).IsBaseAttack)
					{
						return false;
					}
					if (shortcut.ID != abilityShortcut.ID)
					{
						return false;
					}
				}
				else
				{
					if (!(shortcut is AbilityLinkShortcut))
					{
						return false;
					}
					// Link shortcuts are compared with IsEqual against a fresh link built from the
					// same user, type and index that Assign would use.
					if (!((AbilityLinkShortcut) shortcut).IsEqual(new AbilityLinkShortcut(user, ShortcutAbilityLinkType.BaseAttack, this.attackIndex)))
					{
						return false;
					}
				}
			}
			else if (ShortcutType.CounterAttack == this.type)
			{
				if (this.counterUseAbility)
				{
					// The counter branch mirrors the attack branch: same ID, and the stored
					// shortcut must be flagged as a counter attack.
					var abilityShortcut = user.Abilities.GetCounterAttack();
					if (!(shortcut is AbilityShortcut))
					{
						return false;
					}
					if (!((AbilityShortcut) shortcut).IsCounterAttack)
					{
						return false;
					}
					if (shortcut.ID != abilityShortcut.ID)
					{
						return false;
					}
				}
				else
				{
					if (!(shortcut is AbilityLinkShortcut))
					{
						return false;
					}
					if (!((AbilityLinkShortcut) shortcut).IsEqual(new AbilityLinkShortcut(user, ShortcutAbilityLinkType.CounterAttack, -1)))
					{
						return false;
					}
				}
			}
			else if (ShortcutType.Defend == this.type)
			{
				// Defend, Escape and None only check the runtime type, not instance identity.
				if (!(shortcut is DefendShortcut))
				{
					return false;
				}
			}
			else if (ShortcutType.Escape == this.type)
			{
				if (!(shortcut is EscapeShortcut))
				{
					return false;
				}
			}
			else if (ShortcutType.None == this.type)
			{
				if (!(shortcut is NoneShortcut))
				{
					return false;
				}
			}
			else if (ShortcutType.GridMove == this.type)
			{
				// Grid move and orientation rely on Equals against a new instance built from this
				// assignment's settings. A lazily reused shortcut with other settings can
				// therefore fail here.
				return shortcut != null && shortcut.Equals(new GridMoveShortcut(this.gridMove));
			}
			else if (ShortcutType.GridOrientation == this.type)
			{
				return shortcut != null && shortcut.Equals(new GridOrientationShortcut(this.useCenter));
			}
			else if (ShortcutType.GridExamine == this.type)
			{
				return shortcut is GridExamineShortcut;
			}
			else
			{
				// Any type without a branch counts as no match.
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <returns>The info text.</returns>
		public string GetInfoText ()
		{
			// Each text is the slot's own info text, " == ", then a resolved name or label. The
			// Item to Ability branches look up the name by ID in the matching ORK data list.
			if (ShortcutType.Item == this.type)
			{
				return this.slot.GetInfoText() + " == " + ORK.Items.GetName(this.itemID);
			}
			else if (ShortcutType.Weapon == this.type)
			{
				return this.slot.GetInfoText() + " == " + ORK.Weapons.GetName(this.weaponID);
			}
			else if (ShortcutType.Armor == this.type)
			{
				return this.slot.GetInfoText() + " == " + ORK.Armors.GetName(this.armorID);
			}
			else if (ShortcutType.Money == this.type)
			{
				return this.slot.GetInfoText() + " == " + ORK.Currencies.GetName(this.currencyID);
			}
			else if (ShortcutType.Ability == this.type)
			{
				return this.slot.GetInfoText() + " == " + ORK.Abilities.GetName(this.abilityID);
			}
			else if (ShortcutType.Attack == this.type)
			{
				// attackIndex -1 yields "... == Current Attack"; attackIndex 2 yields "... ==
				// Attack 2".
				return this.slot.GetInfoText() + (this.attackIndex == -1 ? " == Current Attack" : " == Attack " + this.attackIndex);
			}
			
			// Remaining types, Empty included, print the enum name, for example "... == Defend".
			return this.slot.GetInfoText() + " == " + this.type;
		}
	}
}
