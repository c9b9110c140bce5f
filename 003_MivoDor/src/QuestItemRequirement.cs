using System;

namespace MivoDor
{
	/// <summary>
	/// Quest item requirement to finish a task of a quest.
	/// </summary>
	public class QuestItemRequirement : BaseData
	{
        /// <summary>
        /// The type of the requirement item.
        /// </summary>
        [ORKEditorHelp("Type", "Select the type, either an item, weapon, armor, currency (money), AI behaviour, AI ruleset or crafting recipe.", "")]
        public ItemDropType type = ItemDropType.Item;
        /// <summary>
        /// The id of the requirement item.
        /// </summary>
        [ORKEditorHelp("Selection", "Select the required item based on the selected type.", "")]
        [ORKEditorInfo(isPopup = true, itemFieldName = "type")]
        public int id = 0;
        /// <summary>
        /// The level of the requirement item.
        /// </summary>
        [ORKEditorHelp("Minimum Level", "Select the required level the equipment must have at least.\nIf the level exceeds the maximum level of the equipment, the maximum level is used.", "")]
        [ORKEditorLimit(1, false)]
        [ORKEditorLayout(new string[] { "type", "type" }, new object[] { ItemDropType.Weapon, ItemDropType.Armor }, needed=Needed.One, endCheckGroup=true)]
        public int level = 1;
        /// <summary>
        /// The quantity of the requirement item.
        /// </summary>
        [ORKEditorHelp("Quantity", "The required amount of items/money.", "")]
        [ORKEditorLimit(1, false)]
        public int quantity = 1;
        /// <summary>
        /// Is the requirement only met if the items, are collected while the task is active? If false, items already in the inventory are used too.
        /// </summary>
        [ORKEditorHelp("Collect", "The items must be collected after the task has been activated.\nIf disabled, also items already in the inventory will be used.", "")]
		public bool collect = false;
		/// <summary>
		/// Does removing items from the inventory remove the earlier added item quantities? If false, the earlier added quantity is forever stored.
		/// </summary>
        [ORKEditorHelp("Allow Remove", "Removing items from the inventory will also decrease the task's already recognized quantity.", "")]
		public bool allowRemove = false;
		/// <summary>
		/// Can more items than the defined quantity be collected?
		/// </summary>
        [ORKEditorHelp("Allow Overcount", "More than the defined quantity can be collected.\nIf disabled, the count stops at the defined quantity.", "")]
		public bool allowOvercount = false;
		
		/// <summary>
		/// Creates a new QuestItemRequirement instance.
		/// </summary>
		public QuestItemRequirement()
		{
		}

        /// <summary>
        /// Check this item requirement with the parameter informations.
        /// </summary>
        /// <param name="type">The item drop type.</param>
        /// <param name="id">The id of item drop.</param>
        /// <param name="level">The item level of the equip item.</param>
        /// <param name="quantity">The quantity of the item.</param>
        public bool Check(ItemDropType type, int id, int level, int quantity)
        {
            // Matches only the same drop type and id, and for weapons and armors at least the
            // minimum level (at most the equipment's last level). A zero or negative quantity
            // change counts only when allowRemove is set, so removals reduce the tracked amount
            // only if the requirement allows it.
            return this.type == type && this.id == id
                && ((ItemDropType.Weapon != this.type && ItemDropType.Armor != this.type) ||
                    level >= Math.Min(this.level, ItemDropType.Weapon == this.type ?
                        ORK.Weapons.Get(this.id).level.Length : ORK.Armors.Get(this.id).level.Length))
				&& (allowRemove || quantity > 0);
        }

		/// <summary>
		/// Creates a shortcut of this instance.
		/// </summary>
		/// <returns>The resulting shortcut instance.</returns>
		public IShortcut CreateShortcut()
		{
            // One branch per ItemDropType. Only equipment carries the level, so weapons and armor
            // use EquipShortcut with this.level.
            if (type == ItemDropType.Item)
            {
                return new ItemShortcut(id, quantity);
            }
            else if (ItemDropType.Weapon == type)
            {
                // The weapon and armor branches differ only in the EquipSet passed.
                return new EquipShortcut(EquipSet.Weapon, id, level, quantity);
            }
            else if (ItemDropType.Armor == type)
            {
                return new EquipShortcut(EquipSet.Armor, id, level, quantity);
            }
            else if (ItemDropType.Currency == type)
            {
                return new MoneyShortcut(id, quantity);
            }
            else if (ItemDropType.AIBehaviour == type)
            {
                return new AIBehaviourShortcut(id, quantity);
            }
            else if (ItemDropType.AIRuleset == type)
            {
                return new AIRulesetShortcut(id, quantity);
            }
            else if (ItemDropType.CraftingRecipe == type)
            {
                return new CraftingRecipeShortcut(id, quantity);
            }
            // Any drop type not listed above yields null.
            return null;
		}
	}
}
