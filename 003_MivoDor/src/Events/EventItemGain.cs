using UnityEngine;
using System.Collections.Generic;
using System.Text;

using MivoDor.Behaviours;

namespace MivoDor.Events
{	
	/// <summary>
	/// Event item gain.
	/// </summary>
	public class EventItemGain : BaseData
	{
		/// <summary>
		/// Every method branches on this value to decide which data list id refers to and which
		/// inventory part is touched.
		/// </summary>
		[ORKEditorHelp("Type", "Select the type, either an item, weapon, armor, currency (money), AI behaviour, AI ruleset or crafting recipe.", "")]
        public ItemDropType type = ItemDropType.Item;
		/// <summary>
		/// Index into the list chosen by type, so changing type without changing id points at a
		/// different entry.
		/// </summary>
		[ORKEditorHelp("Selection", "Select the item based on the selected type.", "")]
		[ORKEditorInfo(isPopup=true, itemFieldName="type")]
        public int id = 0;
		/// <summary>
		/// Only read for weapons and armor (names, shortcuts, Has and GetFromInventory); the editor
		/// shows it only for those two types and keeps it at 1 or more.
		/// </summary>
		[ORKEditorHelp("Level", "Select the level of the equipment.\nIf the level exceeds the maximum level of the equipment, the maximum level is used.", "")]
		[ORKEditorLimit(1, false)]
		[ORKEditorLayout(new string[]{"type", "type"}, new object[]{ItemDropType.Weapon, ItemDropType.Armor}, 
			needed=Needed.One, endCheckGroup=true)]
		public int level = 1;
		
        /// <summary>
        /// For currency this is the amount of money rather than a count of entries.
        /// </summary>
        [ORKEditorInfo("Quantity", "The amount of items/money.", "", endFoldout=true)]
        public EventInteger quantityValue = new EventInteger(1);
		
        /// <summary>
        /// Only consulted when a caller passes useChance as true; otherwise the entry is always
        /// handled.
        /// </summary>
        [ORKEditorInfo("Chance (%)", "The chance this item will be consumed (ability, crafting) or added to the inventory.\n" +
			"The chance check is true if a random float number between two values (default 0 and 100, you can change this in the game settings) is less or equal to this number.", 
			"", endFoldout=true)]
        public EventFloat chanceValue = new EventFloat(100.0f);

		/// <summary>
		/// Hidden in the editor; links to the following event step and starts at -1.
		/// </summary>
		[ORKEditorInfo(hide=true)]
        public int next = -1;
		
		public EventItemGain() : base()
		{
		}
		
		
		public override void SetData(DataObject data)
		{
            // Base loading runs first so the plain values below overwrite whatever it set.
            base.SetData(data);
            // A bare "quantity" int, if present, becomes a fixed quantity; without it the loaded
            // EventInteger stays as is.
            if (data.Contains<int>("quantity"))
            {
                int quantity = 1;
                data.Get("quantity", ref quantity);
                
                // Switching to a plain value makes GetValue return the stored number instead of
                // reading it from the event.
                this.quantityValue.type = NumberValueType.Value;
                this.quantityValue.value = quantity;
            }
            // A bare "chance" float is handled the same way as quantity above.
            if (data.Contains<float>("chance"))
            {
                float chance = 100.0f;
                data.Get("chance", ref chance);

                this.chanceValue.type = NumberValueType.Value;
                this.chanceValue.value = chance;
            }
		}
		
		
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			// Weapon and armor names go through the entry itself so the level can change the name.
			if(this.IsItem())
			{
				return ORK.Items.GetName(this.id);
			}
			
			else if(this.IsWeapon())
			{
				return ORK.Weapons.Get(this.id).GetName(this.level);
			}
			
			else if(this.IsArmor())
			{
				return ORK.Armors.Get(this.id).GetName(this.level);
			}
			
			else if(this.IsCurrency())
			{
				return ORK.Currencies.GetName(this.id);
			}
            else if (this.IsAIBehaviour())
            {
                return ORK.AIBehaviours.GetName(this.id);
            }
            else if (this.IsAIRuleset())
            {
                return ORK.AIRulesets.GetName(this.id);
            }
            else if (this.IsCraftingRecipe())
            {
                return ORK.CraftingRecipes.GetName(this.id);
            }
			// A type matching no branch gives an empty name.
			return "";
		}

        /// <summary>
        /// Gets the short name.
        /// </summary>
        /// <returns>The short name.</returns>
        public string GetShortName()
        {
            if (this.IsItem())
            {
                return ORK.Items.GetShortName(this.id);
            }

            else if (this.IsWeapon())
            {
                return ORK.Weapons.Get(this.id).GetShortName(this.level);
            }

            else if (this.IsArmor())
            {
                return ORK.Armors.Get(this.id).GetShortName(this.level);
            }

            else if (this.IsCurrency())
            {
                return ORK.Currencies.GetShortName(this.id);
            }
            else if (this.IsAIBehaviour())
            {
                return ORK.AIBehaviours.GetShortName(this.id);
            }
            else if (this.IsAIRuleset())
            {
                return ORK.AIRulesets.GetShortName(this.id);
            }
            else if (this.IsCraftingRecipe())
            {
                return ORK.CraftingRecipes.GetShortName(this.id);
            }
            return "";
        }
		
		/// <summary>
        /// Formats the quantity.
        /// </summary>
        /// <returns>The item quantity.</returns>
        /// <param name="quantity">Quantity.</param>
        public string FormatQuantity(int quantity)
        {
            // Each entry formats its own quantity, so the text can differ by type.
            if (this.IsItem())
            {
                return ORK.Items.Get(this.id).FormatQuantity(quantity);
            }

            else if (this.IsWeapon())
            {
                return ORK.Weapons.Get(this.id).FormatQuantity(quantity);
            }

            else if (this.IsArmor())
            {
                return ORK.Armors.Get(this.id).FormatQuantity(quantity);
            }

            else if (this.IsCurrency())
            {
                return ORK.Currencies.Get(this.id).FormatQuantity(quantity);
            }
            else if (this.IsAIBehaviour())
            {
                return ORK.AIBehaviours.Get(this.id).FormatQuantity(quantity);
            }
            else if (this.IsAIRuleset())
            {
                return ORK.AIRulesets.Get(this.id).FormatQuantity(quantity);
            }
            else if (this.IsCraftingRecipe())
            {
                return ORK.CraftingRecipes.Get(this.id).FormatQuantity(quantity);
            }
            // Used only when type matches no branch; falls back to the global item quantity
            // format.
            return quantity.ToString(ORK.TextDisplaySettings.numberFormatting.itemQuantityFormat);
        }
		
		/// <summary>
		/// Determines whether this instance is item.
		/// </summary>
		/// <returns><c>true</c> if this instance is item; otherwise, <c>false</c>.</returns>
		public bool IsItem()
		{
			return this.type == ItemDropType.Item;
		}
		
		/// <summary>
		/// Determines whether this instance is weapon.
		/// </summary>
		/// <returns><c>true</c> if this instance is weapon; otherwise, <c>false</c>.</returns>
		public bool IsWeapon()
		{
			return ItemDropType.Weapon == this.type;
		}
		
		/// <summary>
		/// Determines whether this instance is armor.
		/// </summary>
		/// <returns><c>true</c> if this instance is armor; otherwise, <c>false</c>.</returns>
		public bool IsArmor()
		{
			return ItemDropType.Armor == this.type;
		}
		
		/// <summary>
		/// Determines whether this instance is currency.
		/// </summary>
		/// <returns><c>true</c> if this instance is currency; otherwise, <c>false</c>.</returns>
		public bool IsCurrency()
		{
			return ItemDropType.Currency == this.type;
		}

        /// <summary>
        /// Determines whether this instance is ai behaviour.
        /// </summary>
        /// <returns><c>true</c> if this instance is ai behaviour; otherwise, <c>false</c>.</returns>
        public bool IsAIBehaviour()
        {
            return ItemDropType.AIBehaviour == this.type;
        }

        /// <summary>
        /// Determines whether this instance is ai ruleset.
        /// </summary>
        /// <returns><c>true</c> if this instance is ai ruleset; otherwise, <c>false</c>.</returns>
        public bool IsAIRuleset()
        {
            return ItemDropType.AIRuleset == this.type;
        }

        /// <summary>
        /// Determines whether this instance is crafting recipe.
        /// </summary>
        /// <returns><c>true</c> if this instance is crafting recipe; otherwise, <c>false</c>.</returns>
        public bool IsCraftingRecipe()
        {
            return ItemDropType.CraftingRecipe == this.type;
        }

		/// <summary>
		/// Checks the chance.
		/// </summary>
		/// <returns><c>true</c>, if chance was checked, <c>false</c> otherwise.</returns>
		/// <param name="baseEvent">Base event.</param>
		public bool CheckChance(BaseEvent baseEvent)
		{
			// The chance is evaluated in the event's context on every call, so an event-driven
			// chance can differ between calls.
			return ORK.GameSettings.CheckRandom(this.chanceValue.GetValue(baseEvent));
		}
		
		/// <summary>
		/// Creates the shortcut.
		/// </summary>
		/// <returns>The shortcut.</returns>
		/// <param name="baseEvent">Base event.</param>
		public IShortcut CreateShortcut(BaseEvent baseEvent)
		{
			// Quantity is evaluated anew for each shortcut created.
			if(this.IsItem())
			{
				return new ItemShortcut(this.id, this.quantityValue.GetValue(baseEvent));
			}
			else if(this.IsWeapon())
            {
                return new EquipShortcut(EquipSet.Weapon, this.id, this.level, this.quantityValue.GetValue(baseEvent));
			}
			else if(this.IsArmor())
			{
                return new EquipShortcut(EquipSet.Armor, this.id, this.level, this.quantityValue.GetValue(baseEvent));
            }
			else if(this.IsCurrency())
			{
				// quantity = money
				return new MoneyShortcut(this.id, this.quantityValue.GetValue(baseEvent));
			}
			else if(this.IsAIBehaviour())
            {
                return new AIBehaviourShortcut(this.id, this.quantityValue.GetValue(baseEvent));
            }
            else if(this.IsAIRuleset())
            {
                return new AIRulesetShortcut(this.id, this.quantityValue.GetValue(baseEvent));
            }
            else if (this.IsCraftingRecipe())
            { 
                return new CraftingRecipeShortcut(this.id, this.quantityValue.GetValue(baseEvent));
            }
			// A type matching no branch yields null, which the callers below pass on unchanged.
			return null;
		}
		
		/// <summary>
		/// Drops into the scene.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
        /// <param name="useChance">Check dropping chance.</param>
        /// <param name="position">Position.</param>
        /// <param name="rotation">Rotation.</param>
        /// <param name="despawnTime">Despawn time.</param>
		public void Drop(BaseEvent baseEvent, bool useChance, Vector3 position, Vector3 rotation, float despawnTime)
		{
			// With useChance false the chance value is never evaluated and the drop always
			// happens.
			if(!useChance || this.CheckChance(baseEvent))
			{
				ORK.Game.Scene.Drop(this.CreateShortcut(baseEvent), position, rotation, despawnTime);
			}
		}

		/// <summary>
		/// Add to the specified inventory.
		/// </summary>
		/// <param name="inventory">Inventory.</param>
		/// <param name="useChance">Check dropping chance.</param>
        /// <param name="showNotification">If set to <c>true</c> show notification.</param>
        /// <param name="showConsole">If set to <c>true</c> show console entry.</param>
		public bool Add(BaseEvent baseEvent, Inventory inventory, bool useChance, bool showNotification, bool showConsole)
		{
			// True only means the roll passed and the shortcut was handed to the inventory, not
			// what the inventory did with it.
			if(!useChance || this.CheckChance(baseEvent))
			{
                inventory.AddAccess(this.CreateShortcut(baseEvent), showNotification, showConsole, true);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Remove from the specified inventory.
		/// </summary>
		/// <param name="inventory">Inventory.</param>
		/// <param name="useChance">Check dropping chance.</param>
        /// <param name="showNotification">If set to <c>true</c> show notification.</param>
        /// <param name="showConsole">If set to <c>true</c> show console entry.</param>
		public bool Remove(BaseEvent baseEvent, Inventory inventory, bool useChance, bool showNotification, bool showConsole)
		{
			if(!useChance || this.CheckChance(baseEvent))
			{
                inventory.RemoveAccess(this.CreateShortcut(baseEvent), -1, showNotification, showConsole);
				return true;
			}
			return false;
		}

        /// <summary>
        /// Drop from the specified inventory.
        /// </summary>
        /// <param name="inventory">Inventory.</param>
        /// <param name="useChance">Check dropping chance.</param>
        /// <param name="showNotification">If set to <c>true</c> show notification.</param>
        /// <param name="showConsole">If set to <c>true</c> show console entry.</param>
        public bool Drop(BaseEvent baseEvent, Inventory inventory, bool useChance, bool showNotification, bool showConsole)
        {
            if (!useChance || this.CheckChance(baseEvent))
            {
                inventory.DropAccess(this.CreateShortcut(baseEvent), -1, showNotification, showConsole);
                return true;
            }
            return false;
        }
		
		/// <summary>
		/// Has in the specified inventory.
		/// </summary>
		/// <param name="inventory">Inventory.</param>
		public bool Has(BaseEvent baseEvent, Inventory inventory)
		{
			// Quantity is evaluated once and shared by every branch below.
			int quantity = this.quantityValue.GetValue(baseEvent); 
			
			// A quantity of zero or less counts as already owned: returns true without looking at
			// the inventory.
			if(quantity > 0)
			{
				if(this.IsCurrency())
				{
					return inventory.HasEnoughMoney(this.id, quantity);
				}
				else if(this.IsItem())
				{
					return inventory.Items.Contains(this.id, quantity);
				}
				else if(this.IsWeapon())
                {
                    return inventory.Weapons.HasEquip(this.id, this.level, quantity);
				}
				else if(this.IsArmor())
				{
					return inventory.Armors.HasEquip(this.id, this.level, quantity);
				}
                else if (this.IsAIBehaviour())
                {
                    return inventory.AIBehaviours.Contains(this.id, quantity);
                }
                else if (this.IsAIRuleset())
                {
                    return inventory.AIRulesets.Contains(this.id, quantity);
                }
                else if (this.IsCraftingRecipe())
                {
                    return inventory.Crafting.Contains(this.id, quantity);
                }
				// Positive quantity with an unmatched type is never owned.
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Gets the items from an inventory.
		/// </summary>
		/// <param name="inventory">Inventory.</param>
        /// <param name="useChance">Check dropping chance.</param>
        /// <param name="list">List.</param>
		public void GetFromInventory(BaseEvent baseEvent, Inventory inventory, bool useChance, ref List<IShortcut> list)
		{
			// On a failed roll the list is left untouched; on success entries are appended, never
			// replaced.
			if(!useChance || this.CheckChance(baseEvent))
			{
				int quantity = this.quantityValue.GetValue(baseEvent);
				if(this.type == ItemDropType.Item)
				{
					inventory.Items.Get(this.id, quantity, ref list);
				}
				else if(ItemDropType.Weapon == this.type)
                {
                    inventory.Weapons.Get(this.id, this.level, quantity, ref list);
				}
				else if(ItemDropType.Armor == this.type)
                {
                    inventory.Armors.Get(this.id, this.level, quantity, ref list);
                }

                else if(ItemDropType.Currency == this.type)
				{
					// If not enough money is held, the whole held amount is added instead, e.g.
					// asking for 50 with 30 held adds a shortcut for 30.
					if(inventory.HasEnoughMoney(this.id, quantity))
					{
						list.Add(new MoneyShortcut(this.id, quantity));
					}
					else
					{
						list.Add(new MoneyShortcut(this.id, inventory.GetMoney(this.id)));
					}
				}
                else if (ItemDropType.AIBehaviour == this.type)
                {
                    inventory.AIBehaviours.Get(this.id, quantity, ref list);
                }
                else if (ItemDropType.AIRuleset == this.type)
                {
                    inventory.AIRulesets.Get(this.id, quantity, ref list);
                }
                else if (ItemDropType.CraftingRecipe == this.type)
                {
                    inventory.Crafting.Get(this.id, quantity, ref list);
                }
			}
		}
		
		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <returns>The info text.</returns>
		public string GetInfoText()
		{
			// item
			if(this.type == ItemDropType.Item)
			{
				// Weapons and armor use the list name here, without the level, unlike GetName.
				return ORK.Items.GetName(this.id) + " " + this.quantityValue.GetInfoText();
			}
			// weapon
			else if(ItemDropType.Weapon == this.type)
			{
				return ORK.Weapons.GetName(this.id) + " " + this.quantityValue.GetInfoText();
			}
			// armor
			else if(ItemDropType.Armor == this.type)
			{
				return ORK.Armors.GetName(this.id) + " " + this.quantityValue.GetInfoText();
			}
			// currency
			else if(ItemDropType.Currency == this.type)
			{
				return ORK.Currencies.GetName(this.id) + " " + this.quantityValue.GetInfoText();
			}
            else if (ItemDropType.AIBehaviour == this.type)
            {
                return ORK.AIBehaviours.GetName(this.id) + " " + this.quantityValue.GetInfoText();
            }
            else if (ItemDropType.AIRuleset == this.type)
            {
                return ORK.AIRulesets.GetName(this.id) + " " + this.quantityValue.GetInfoText();
            }
            else if (ItemDropType.CraftingRecipe == this.type)
            {
                return ORK.CraftingRecipes.GetName(this.id) + " " + this.quantityValue.GetInfoText();
            }
			// An unmatched type returns no text at all, not even the quantity.
			return "";
		}

		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <param name="builder">Builder.</param>
		public void GetInfoText(StringBuilder builder)
		{
			// item
			if(this.type == ItemDropType.Item)
			{
				// Weapons and armor also use the list name here, without the level.
				builder.Append(ORK.Items.GetName(this.id));
			}
			// weapon
			else if(ItemDropType.Weapon == this.type)
			{
				builder.Append(ORK.Weapons.GetName(this.id));
			}
			// armor
			else if(ItemDropType.Armor == this.type)
			{
				builder.Append(ORK.Armors.GetName(this.id));
			}
			// currency
			else if(ItemDropType.Currency == this.type)
			{
				builder.Append(ORK.Currencies.GetName(this.id));
			}
            else if (ItemDropType.AIBehaviour == this.type)
            {
                builder.Append(ORK.AIBehaviours.GetName(this.id));
            }
            else if (ItemDropType.AIRuleset == this.type)
            {
                builder.Append(ORK.AIRulesets.GetName(this.id));
            }
            else if (ItemDropType.CraftingRecipe == this.type)
            {
                builder.Append(ORK.CraftingRecipes.GetName(this.id));
            }
			// Appended even when type matched nothing, so the builder gets " " plus the quantity
			// text, unlike the string version above.
			builder.Append(" ").Append(this.quantityValue.GetInfoText());
		}
	}
}
