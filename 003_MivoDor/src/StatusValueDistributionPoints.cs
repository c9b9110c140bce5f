using System;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor
{
	/// <summary>
	/// Data for distributing status value points.
	/// </summary>
	public class StatusValueDistributionPoints : BaseData
	{
		//
		// Editor
		//
		/// <summary>
		/// Where the points come from.
		/// </summary>
		[ORKEditorHelp("Point Type", "Select where the available distribution points come from:\n"
			+ "- Value: A defined value.\n"
			+ "- Experience: An 'Experience' type status value.\n"
			+ "- Item: The quantity of an item, weapon, armor or currency.", "")]
		public StatusValueDistributionPointsType type = StatusValueDistributionPointsType.Experience;

		/// <summary>
		/// Whether or not the points will be consumed.
		/// </summary>
		[ORKEditorHelp("Consume", "The points will be consumed when accepting the distribution.", "")]
		[ORKEditorLayout("type",
			StatusValueDistributionPointsType.Value, elseCheckGroup=true, endCheckGroup=true)]
		public bool consume = true;

		/// <summary>
		/// Whether or not all points have to be used.
		/// </summary>
		[ORKEditorHelp("Use All Points", "All available distribution points have to be used.\n"
			+ "The distribution can only be accepted when all points have been distributed.",
			"")]
		public bool useAllPoints = false;

		[ORKEditorInfo(separator=true, labelText="Value")]
		[ORKEditorLayout("type",
			StatusValueDistributionPointsType.Value, endCheckGroup=true)]
		public FloatValue value = new FloatValue();

		/// <summary>
		/// The ID of the status value used, e.g. the value that contains the experience points.
		/// </summary>
		[ORKEditorHelp("Status Value", "Select the 'Experience' type status value that will be used.\n"
			+ "Only 'Experience' type status values are allowed.", "")]
		[ORKEditorInfo(ORKDataType.StatusValue, "type", StatusValueType.Experience, true)]
		[ORKEditorLayout("type",
			StatusValueDistributionPointsType.Experience, endCheckGroup=true)]
		public int statusID = 0;

		/// <summary>
		/// The type of the item, weapon, armor, currency or other drop.
		/// </summary>
		[ORKEditorHelp("Item Type", "Select the type, either an item, weapon, armor, currency (money), "
			+ "AI behaviour, AI ruleset or crafting recipe.", "")]
		[ORKEditorLayout("type", StatusValueDistributionPointsType.Item)]
		public ItemDropType itemType = ItemDropType.Item;

		/// <summary>
		/// The ID of the item, weapon, armor, currency or other drop.
		/// </summary>
		[ORKEditorHelp("Selection", "Select the item based on the selected type.", "")]
		[ORKEditorInfo(isPopup=true, itemFieldName="itemType")]
		public int itemID = 0;

		/// <summary>
		/// The level of the equipment.
		/// </summary>
		[ORKEditorHelp("Level", "Select the level of the equipment.\n"
			+ "If the level exceeds the maximum level of the equipment, the maximum level is used.", "")]
		[ORKEditorLimit(1, false)]
		[ORKEditorLayout(new string[]{"itemType", "itemType"},
			ItemDropType.Weapon, ItemDropType.Armor, needed=Needed.One,
			endCheckGroup=true, endGroups=2)]
		public int itemLevel = 1;

		/// <summary>
		/// Whether or not something not should be displayed as flying text.
		/// </summary>
		[ORKEditorHelp("Show Flying Text", "The change flying text will be displayed (if defined, "
			+ "e.g. status value change, inventory change).\nIf disabled, the no flying text will appear.", "")]
		[ORKEditorInfo(separator=true)]
		public bool showFlyingText = false;

		/// <summary>
		/// Whether or not something not should be displayed as console message.
		/// </summary>
		[ORKEditorHelp("Show Console", "The change will be displayed in the console.", "")]
		public bool showConsole = false;

		//
		// public
		//
		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// Base settings are loaded first; the older "showNotification" key is then read into
			// showFlyingText, but only when present, so newer data keeps its own setting.
			base.SetData(data);
			if (data.Contains<bool>("showNotification"))
			{
				data.Get("showNotification", ref this.showFlyingText);
			}
		}

		/// <summary>
		/// Gets the amount of available points.
		/// </summary>
		/// <returns>The available points.</returns>
		/// <param name="combatant">Combatant.</param>
		public int GetAvailablePoints(Combatant combatant)
		{
			// The result is only as reliable as the configuration: an unknown point type or item
			// type falls through and returns 0, so no points are available.
			if (this.type == StatusValueDistributionPointsType.Value)
			{
				// The float value is truncated toward zero by the cast, e.g. 7.9 gives 7 points
				// and -0.5 gives 0, not -1.
				return (int)this.value.GetValue(combatant, combatant);
			}
			else if (StatusValueDistributionPointsType.Experience == this.type)
			{
				// statusID must refer to a status value of this combatant; no check is made here
				// before indexing.
				return combatant.Status[this.statusID].GetValue();
			}
			else if (StatusValueDistributionPointsType.Item == this.type)
			{
				if (this.IsItem())
				{
					return combatant.Inventory.Items.GetCount(this.itemID);
				}
				else if (this.IsWeapon())
				{
					// Weapons and armor are counted per level, so only pieces at exactly itemLevel
					// count as points.
					return combatant.Inventory.Weapons.GetCount(this.itemID, this.itemLevel);
				}
				else if (this.IsArmor())
				{
					return combatant.Inventory.Armors.GetCount(this.itemID, this.itemLevel);
				}
				else if (this.IsCurrency())
				{
					// For currency, itemID selects which currency's money amount is used as the
					// point count.
					return combatant.Inventory.GetMoney(this.itemID);
				}
				else if (this.IsAIBehaviour())
				{
					return combatant.Inventory.AIBehaviours.GetCount(this.itemID);
				}
				else if (this.IsAIRuleset())
				{
					return combatant.Inventory.AIRulesets.GetCount(this.itemID);
				}
				else if (this.IsCraftingRecipe())
				{
					return combatant.Inventory.Crafting.GetCount(this.itemID);
				}
			}

			return 0;
		}

		/// <summary>
		/// Consumes a defined amount of points.
		/// </summary>
		/// <param name="points">Points.</param>
		/// <param name="combatant">Combatant.</param>
		public void ConsumePoints(int points, Combatant combatant)
		{
			// Nothing is removed when consume is off or no points were spent. A Value point source
			// is never consumed here, because it has no branch below.
			if (this.consume && 0 != points)
			{
				if (StatusValueDistributionPointsType.Experience == this.type)
				{
					// The experience value is lowered by adding a negative amount, so the same
					// call path handles both gains and spending.
					combatant.Status[this.statusID].AddValueAccess(-points, false, false, false, true,
						this.showFlyingText, this.showConsole, null);
				}
				else if (StatusValueDistributionPointsType.Item == this.type)
				{
					if (this.IsItem())
					{
						// The shortcut is created with the spent amount as its quantity, and the
						// same amount is passed as the count to remove. Both must match the points
						// taken.
						combatant.Inventory.RemoveAccess(new ItemShortcut(this.itemID, points), points,
							this.showFlyingText, this.showConsole);
					}
					else if (this.IsWeapon())
					{
						// The level used here must be the same itemLevel used when counting, or
						// points would be taken from a different stack than the one counted.
						combatant.Inventory.RemoveAccess(new EquipShortcut(EquipSet.Weapon, this.itemID,
							this.itemLevel, points), points, this.showFlyingText, this.showConsole);
					}
					else if (this.IsArmor())
					{
						combatant.Inventory.RemoveAccess(new EquipShortcut(EquipSet.Armor, this.itemID,
							this.itemLevel, points), points, this.showFlyingText, this.showConsole);
					}
					else if (this.IsCurrency())
					{
						combatant.Inventory.SubMoneyAccess(this.itemID, points,
							this.showFlyingText, this.showConsole);
					}
					else if (this.IsAIBehaviour())
					{
						combatant.Inventory.RemoveAccess(new AIBehaviourShortcut(this.itemID, points),
							points, this.showFlyingText, this.showConsole);
					}
					else if (this.IsAIRuleset())
					{
						combatant.Inventory.RemoveAccess(new AIRulesetShortcut(this.itemID, points),
							points, this.showFlyingText, this.showConsole);
					}
					else if (this.IsCraftingRecipe())
					{
						combatant.Inventory.RemoveAccess(new CraftingRecipeShortcut(this.itemID, points),
							points, this.showFlyingText, this.showConsole);
					}
				}
			}
		}
		
		/// <summary>
		/// Whether or not the referenced drop is an item.
		/// </summary>
		/// <returns><c>true</c>, if is item, <c>false</c> otherwise.</returns>
		public bool IsItem()
		{
			return (this.itemType == ItemDropType.Item);
		}

		/// <summary>
		/// Whether or not the referenced drop is a weapon.
		/// </summary>
		/// <returns><c>true</c>, if is weapon, <c>false</c> otherwise.</returns>
		public bool IsWeapon()
		{
			return (ItemDropType.Weapon == this.itemType);
		}

		/// <summary>
		/// Whether or not the referenced drop is an armor.
		/// </summary>
		/// <returns><c>true</c>, if is armor, <c>false</c> otherwise.</returns>
		public bool IsArmor()
		{
			return (ItemDropType.Armor == this.itemType);
		}

		/// <summary>
		/// Whether or not the referenced drop is a currency.
		/// </summary>
		/// <returns><c>true</c>, if is currency, <c>false</c> otherwise.</returns>
		public bool IsCurrency()
		{
			return (ItemDropType.Currency == this.itemType);
		}

		/// <summary>
		/// Whether or not the referenced drop is an AI behavior.
		/// </summary>
		/// <returns><c>true</c>, if is AI behavior, <c>false</c> otherwise.</returns>
		public bool IsAIBehaviour()
		{
			return (ItemDropType.AIBehaviour == this.itemType);
		}

		/// <summary>
		/// Whether or not the referenced drop is an AI ruleset.
		/// </summary>
		/// <returns><c>true</c>, if is AI ruleset, <c>false</c> otherwise.</returns>
		public bool IsAIRuleset()
		{
			return (ItemDropType.AIRuleset == this.itemType);
		}

		/// <summary>
		/// Whether or not the referenced drop is a crafting recipe.
		/// </summary>
		/// <returns><c>true</c>, if is crafting recipe, <c>false</c> otherwise.</returns>
		public bool IsCraftingRecipe()
		{
			return (ItemDropType.CraftingRecipe == this.itemType);
		}
	}
}
