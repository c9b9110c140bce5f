namespace MivoDor
{
	using System;
	using UnityEngine;
	using System.Linq;
	
	/// <summary>
	/// Item cost.
	/// </summary>
	public class ItemCost : BaseData
	{
		/// <summary>
		/// The type of the cost.
		/// </summary>
		[ORKEditorHelpAttribute ("Type", "Select the type, either an item, weapon, armor, currency (money), AI behaviour, AI ruleset or crafting recipe.",
			"")]
		public ItemDropType type = ItemDropType.Item;
		/// <summary>
		/// The id or name of the cost.
		/// </summary>
		[ORKEditorHelpAttribute ("Selection", "Select the item based on the selected type.",
			"")]
		[ORKEditorInfoAttribute(isPopup = true, itemFieldName = "type")]
		public int id = 0;
		/// <summary>
		/// Level of equipment
		/// </summary>
		[ORKEditorHelpAttribute ("Level", "Select the level of the equipment.\nIf the level exceeds the maximum level of the equipment, the maximum level is used.",
			"")]
		[ORKEditorLimit(1, false)]
		[ORKEditorLayout(new string[] {"type", "type"}, 
			new object[] {ItemDropType.Weapon, ItemDropType.Armor}, 
			needed = Needed.One, endCheckGroup = true)]
		public int level = 1;
		
		/// <summary>
		/// The amount.
		/// </summary>
		[ORKEditorInfo(labelText = "Quantity", label = new string[] {
			"The quantity that will be consumed."})]
		public FloatValue quantityValue = new FloatValue(1f);
		
		/// <summary>
		/// The chance.
		/// </summary>
		[ORKEditorInfo(labelText = "Chance (%)", label = new string[] {
			"The chance the item will be consumed."})]
		public FloatValue chanceValue = new FloatValue(100f);
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ItemCost"/> class.
		/// </summary>
		public ItemCost ()
		{
		}
		
		/// <summary>
		/// Setting the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData (DataObject data)
		{
			// base
			base.SetData(data);
			
			// Settings saved with a plain int "quantity" use the older layout; newer data has no
			// such key and keeps the FloatValue fields as they are.
			if (data.Contains<int>("quantity")) {
				// If "quantity" is present but cannot be read, the quantity stays at 1.
				int def = 1;
				data.Get("quantity", ref def);
				this.quantityValue = new FloatValue(def);
				
				// The chance is read only inside the legacy branch because the older layout stored
				// both keys together; 100 is the default when "chance" is missing.
				float chancedef = 100f;
				data.Get("chance", ref chancedef);
				this.chanceValue = new FloatValue(chancedef);
			}
		}

		/// <summary>
		/// Creates the shortcut.
		/// </summary>
		/// <returns>The shortcut.</returns>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public IShortcut CreateShortcut (Combatant user, Combatant target)
		{
			// Every branch truncates the evaluated quantity to int, so a value of 2.7 becomes 2
			// and a negative result stays negative.
			if (this.IsItem()) {
				return new ItemShortcut(this.id,
					(int)this.quantityValue.GetValue(user, target));
			} else if (this.IsWeapon()) {
				// Weapons and armour also carry the equipment level, which the shortcut caps at
				// the equipment's maximum level as the editor help describes.
				return new EquipShortcut(EquipSet.Weapon,
					this.id, this.level,
					(int)this.quantityValue.GetValue(user, target));
			} else if (this.IsArmor()) {
				return new EquipShortcut(EquipSet.Armor,
					this.id, this.level,
					(int)this.quantityValue.GetValue(user, target));
			} else if (this.IsCurrency()) {
				return new MoneyShortcut(this.id,
					(int)this.quantityValue.GetValue(user, target));
			} else if (this.IsAIBehaviour()) {
				return new AIBehaviourShortcut(
					this.id,
					(int)this.quantityValue.GetValue(user, target));
			} else if (this.IsAIRuleset()) {
				return new AIRulesetShortcut(
					this.id,
					(int)this.quantityValue.GetValue(user, target));
			} else if (this.IsCraftingRecipe()) {
				return new CraftingRecipeShortcut(
					this.id,
					(int)this.quantityValue.GetValue(user, target));
			}
			// A type that matches no branch gives null, and Add, Remove and Has then pass that
			// null straight to the inventory.
			return null;
		}
		
		/// <summary>
		/// Determines whether this instance is a item.
		/// </summary>
		/// <returns><c>true</c> if this instance is a item; otherwise, <c>false</c>.</returns>
		public bool IsItem ()
		{
			// The shortcut type chosen in CreateShortcut depends on these checks, which are tried
			// in the same order as the branches there.
			return this.type == ItemDropType.Item;
		}
		
		/// <summary>
		/// Determines whether this instance is a weapon.
		/// </summary>
		/// <returns><c>true</c> if this instance is a weapon; otherwise, <c>false</c>.</returns>
		public bool IsWeapon ()
		{
			return ItemDropType.Weapon == this.type;
		}
		
		/// <summary>
		/// Determines whether this instance is a armor.
		/// </summary>
		/// <returns><c>true</c> if this instance is a armor; otherwise, <c>false</c>.</returns>
		public bool IsArmor ()
		{
			return ItemDropType.Armor == this.type;
		}
		
		/// <summary>
		/// Determines whether this instance is a currency.
		/// </summary>
		/// <returns><c>true</c> if this instance is a currency; otherwise, <c>false</c>.</returns>
		public bool IsCurrency ()
		{
			return ItemDropType.Currency == this.type;
		}

		/// <summary>
		/// Determines whether this instance is a AI behaviour.
		/// </summary>
		/// <returns><c>true</c> if this instance is an AI behaviour; otherwise, <c>false</c>.</returns>
		public bool IsAIBehaviour ()
		{
			return ItemDropType.AIBehaviour == this.type;
		}

		/// <summary>
		/// Determines whether this instance is a AI ruleset.
		/// </summary>
		/// <returns><c>true</c> if this instance is an AI ruleset; otherwise, <c>false</c>.</returns>
		public bool IsAIRuleset ()
		{
			return ItemDropType.AIRuleset == this.type;
		}

		/// <summary>
		/// Determines whether this instance is a crafting recipe.
		/// </summary>
		/// <returns><c>true</c> if this instance is a crafting recipe; otherwise, <c>false</c>.</returns>
		public bool IsCraftingRecipe ()
		{
			return ItemDropType.CraftingRecipe == this.type;
		}

		/// <summary>
		/// Checks the chance.
		/// </summary>
		/// <returns><c>true</c>, if chance was checked, <c>false</c> otherwise.</returns>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public bool CheckChance (Combatant user, Combatant target)
		{
			// The chance is evaluated each time it is called, so a value based on the user or
			// target can change between calls.
			return ORK.GameSettings.CheckRandom(this.chanceValue.GetValue(user, target));
		}
		
		/// <summary>
		/// Add the specified inventory, user, target and useChance.
		/// </summary>
		/// <param name="inventory">Inventory.</param>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="useChance">If set to <c>true</c> use chance.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public bool Add (Inventory inventory, Combatant user, Combatant target,
			bool useChance, bool showNotification, bool showConsole)
		{
			// use chance
			if (!useChance || this.CheckChance(user, target)) {
				// The shortcut is built only after the chance roll passes, so the quantity is
				// evaluated only for costs that actually apply.
				inventory.AddAccess(this.CreateShortcut(user, target), 
					showNotification, showConsole, true);
				// True means the chance passed and the add was requested; it does not report what
				// the inventory did with it.
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Remove the specified inventory, user, target and useChance.
		/// </summary>
		/// <param name="inventory">Inventory.</param>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="useChance">If set to <c>true</c> use chance.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public bool Remove (Inventory inventory, Combatant user, Combatant target,
			bool useChance, bool showNotification, bool showConsole)
		{
			// use chance
			if (!useChance || this.CheckChance(user, target)) {
				// The shortcut built here carries the quantity, and -1 is passed as the separate
				// count argument, the same value every time.
				inventory.RemoveAccess(
					this.CreateShortcut(user, target), -1,
					showNotification, showConsole);
				// As with Add, true reflects only the chance check.
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Checks if the Inventory has the Cost.
		/// </summary>
		/// <returns><c>true</c>, if has, <c>false</c> otherwise.</returns>
		/// <param name="inventory">Inventory.</param>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public bool Has (Inventory inventory, Combatant user, Combatant target)
		{
			// Has never rolls the chance, so a cost with a chance below 100% can pass this check
			// and still not be removed by Remove.
			return inventory.Has(this.CreateShortcut(user, target));
		}
	}
}
