using System;
using UnityEngine;

namespace MivoDor
{
    /// <summary>
    /// One reward or cost entry: what to give, take or check (type and id), how many, and the
    /// chance of it happening. The equipment level is only used for weapons and armor.
    /// </summary>
    [Serializable]
    public class ItemGainSimple : BaseData
    {
        [ORKEditorHelp("Type", "Select the type, either an item, weapon, armor, currency (money), AI behaviour, AI ruleset or crafting recipe.", "")]
        public ItemDropType type = ItemDropType.Item;
        [ORKEditorHelp("Selection", "Select the item based on the selected type.", ""), ORKEditorInfo(isPopup = true, itemFieldName = "type")]
        public int id = 0;
        /// <summary>
        /// Only used for weapons and armor. CreateShortcut, CheckDropInteract and Has ignore it for
        /// every other type.
        /// </summary>
        [ORKEditorHelp("Level", "Select the level of the equipment.\nIf the level exceeds the maximum level of the equipment, the maximum level is used.", ""), ORKEditorLimit(1, false), ORKEditorLayout(new string[] { "type", "type" }, new object[] { ItemDropType.Weapon, ItemDropType.Armor }, needed = Needed.One, endCheckGroup = true)]
        public int level = 1;
        [ORKEditorHelp("Quantity", "The amount of items/money.", ""), ORKEditorLimit(0, false)]
        public int quantity = 1;
        /// <summary>
        /// The default of 100 is compared through GameSettings.CheckRandom. Each CheckChance call
        /// rolls again.
        /// </summary>
        [ORKEditorHelp("Chance (%)", "The chance this item will be consumed (ability, crafting) or added to the inventory.\nThe chance check is true if a random float number between two values (default 0 and 100, you can change this in the game settings) is less or equal to this number.", "")]
        public float chance = 100.0f;

        /// <summary>
        /// Creates a shortcut based on the type.
        /// </summary>
        /// <returns>Returns the shortcut.</returns>
        public IShortcut CreateShortcut()
        {
            // Checks the type in a fixed order and returns null for a type none of these branches
            // handle.
            if (this.IsItem())
            {
                return new ItemShortcut(this.id, this.quantity);
            }
            if (this.IsWeapon())
            {
                return new EquipShortcut(EquipSet.Weapon, this.id, this.level, this.quantity);
            }
            if (this.IsArmor())
            {
                return new EquipShortcut(EquipSet.Armor, this.id, this.level, this.quantity);
            }
            if (this.IsCurrency())
            {
                return new MoneyShortcut(this.id, this.quantity);
            }
            if (this.IsAIBehaviour())
            {
                return new AIBehaviourShortcut(this.id, this.quantity);
            }
            if (this.IsAIRuleset())
            {
                return new AIRulesetShortcut(this.id, this.quantity);
            }
            if (this.IsCraftingRecipe())
            {
                return new CraftingRecipeShortcut(this.id, this.quantity);
            }
            return null;
        }

        //types
        /// <summary>
        /// Returns whether the type is an item.
        /// </summary>
        /// <returns><c>true</c>, if item was is.</returns>
        public bool IsItem()
        {
            return this.type == ItemDropType.Item;
        }

        /// <summary>
        /// Returns whether the type is a weapon.
        /// </summary>
        /// <returns><c>true</c>, if weapon was ised.</returns>
        public bool IsWeapon()
        {
            return ItemDropType.Weapon == this.type;
        }

        /// <summary>
        /// Returns whether the type is an armor.
        /// </summary>
        /// <returns><c>true</c>, if armor was ised.</returns>
        public bool IsArmor()
        {
            return ItemDropType.Armor == this.type;
        }

        /// <summary>
        /// Returns whether the type is money.
        /// </summary>
        /// <returns><c>true</c>, if currency was ised.</returns>
        public bool IsCurrency()
        {
            return ItemDropType.Currency == this.type;
        }

        /// <summary>
        /// Returns whether the type is an AI behaviour.
        /// </summary>
        /// <returns><c>true</c>, if AI behaviour was ised.</returns>
        public bool IsAIBehaviour()
        {
            return ItemDropType.AIBehaviour == this.type;
        }

        /// <summary>
        /// Returns whether the type is an AI ruleset.
        /// </summary>
        /// <returns><c>true</c>, if AI ruleset was ised.</returns>
        public bool IsAIRuleset()
        {
            return ItemDropType.AIRuleset == this.type;
        }

        /// <summary>
        /// Returns whether the type is a crafting recipe.
        /// </summary>
        /// <returns><c>true</c>, if crafting recipe was ised.</returns>
        public bool IsCraftingRecipe()
        {
            return ItemDropType.CraftingRecipe == this.type;
        }

        /// <summary>
        /// Checks the chance, based on the defined min/max values.
        /// </summary>
        /// <returns><c>true</c>, if chance was checked, <c>false</c> otherwise.</returns>
        public bool CheckChance()
        {
            return ORK.GameSettings.CheckRandom(chance);
        }

        /// <summary>
        /// Checks if the item based on the type and id can be used in an interaction.
        /// </summary>
        /// <returns><c>true</c>, if drop interact was checked, <c>false</c> otherwise.</returns>
        /// <param name="shortcut">Shortcut.</param>
        public bool CheckDropInteract(IShortcut shortcut)
        {
            // The shortcut must have the same ID and at least the required quantity, and its class
            // must match the type. For equipment the weapon/armor set and the level must also
            // match exactly: a higher level does not count.
            if (shortcut.ID == this.id && shortcut.Quantity >= quantity)
            {
                if (shortcut is MoneyShortcut && this.IsCurrency())
                {
                    return true;
                }
                else if (shortcut is ItemShortcut && this.IsItem())
                {
                    return true;
                }
                else if (shortcut is EquipShortcut)
                {
                    if (EquipSet.Weapon == ((EquipShortcut)shortcut).Type && this.IsWeapon() && ((EquipShortcut)shortcut).Level == this.level)
                    {
                        return true;
                    }
                    if (EquipSet.Armor == ((EquipShortcut)shortcut).Type && this.IsArmor() && ((EquipShortcut)shortcut).Level == this.level)
                    {
                        return true;
                    }
                }
                else if (shortcut is AIBehaviourShortcut && this.IsAIBehaviour())
                {
                    return true;
                }
                else if (shortcut is AIRulesetShortcut && this.IsAIRuleset())
                {
                    return true;
                }
                else if (shortcut is CraftingRecipeShortcut && this.IsCraftingRecipe())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Add to the defined inventory. Use chance is optional.
        /// </summary>
        /// <param name="inventory">Inventory.</param>
        /// <param name="useChance">If set to <c>true</c> use chance.</param>
        /// <param name="showNotification">If set to <c>true</c> show notification.</param>
        /// <param name="showConsole">If set to <c>true</c> show console.</param>
        public bool Add(Inventory inventory, bool useChance, bool showNotification, bool showConsole)
        {
            // When useChance is false the chance is never rolled. The return value only reports
            // the chance outcome; the result of AddAccess is not checked.
            if (!useChance || this.CheckChance())
            {
                inventory.AddAccess(this.CreateShortcut(), showNotification, showConsole, true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Remove the defined amount from the inventory. Use chance is optional.
        /// </summary>
        /// <param name="inventory">Inventory.</param>
        /// <param name="useChance">If set to <c>true</c> use chance.</param>
        /// <param name="showNotification">If set to <c>true</c> show notification.</param>
        /// <param name="showConsole">If set to <c>true</c> show console.</param>
        public bool Remove(Inventory inventory, bool useChance, bool showNotification, bool showConsole)
        {
            // The chance is rolled here independently of any earlier roll in Add or CheckChance.
            if (!useChance || this.CheckChance())
            {
                inventory.RemoveAccess(this.CreateShortcut(), -1, showNotification, showConsole);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns whether the defined inventory has enough items.
        /// </summary>
        /// <param name="inventory">Inventory.</param>
        public bool Has(Inventory inventory)
        {
            // A quantity of 0 or less counts as always owned, so an empty cost never blocks. A
            // type with no branch below returns false.
            if (quantity > 0)
            {
                if (this.IsCurrency())
                {
                    return inventory.HasEnoughMoney(this.id, quantity);
                }
                if (this.IsItem())
                {
                    return inventory.Items.Contains(this.id, quantity);
                }
                if (this.IsWeapon())
                {
                    return inventory.Weapons.HasEquip(this.id, this.level, quantity);
                }
                if (this.IsArmor())
                {
                    return inventory.Armors.HasEquip(this.id, this.level, quantity);
                }
                if (this.IsAIBehaviour())
                {
                    return inventory.AIBehaviours.Contains(this.id, quantity);
                }
                if (this.IsAIRuleset())
                {
                    return inventory.AIRulesets.Contains(this.id, quantity);
                }
                if (this.IsCraftingRecipe())
                {
                    return inventory.Crafting.Contains(this.id, quantity);
                }
                return false;
            }
            return true;
        }
    }
}
