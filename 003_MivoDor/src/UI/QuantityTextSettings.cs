/*
 * Picks the text used to show a shortcut's quantity. GetText checks the shortcut's runtime type
 * and forwards it to the matching typed getter. Each typed getter uses its own QuantityText when
 * the matching own flag is on, and defaultText otherwise. Shortcut types not listed in GetText,
 * and null, go straight to defaultText.
 */
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Settings for displaying the quantity of a shortcut.
	/// </summary>
	public class QuantityTextSettings : BaseData
	{
		/// <summary>
		/// The fallback for every category. It is created here, so it is never null on a new
		/// instance.
		/// </summary>
		[ORKEditorInfo("Default Quantity Text", "The default quantity text used for all quantities.", "", endFoldout = true)]
		public QuantityText defaultText = new QuantityText();
		
		/// <summary>
		/// Each own flag decides whether the QuantityText field below it is used; the editor ties
		/// that field to its flag.
		/// </summary>
		[ORKEditorHelp("Own AI Behaviour Text", "Use a different quantity text for AI behaviours.", "")]
		[ORKEditorInfo("AI Behaviour Quantity Text", "Optionally use a different quantity text for AI behaviours.", "")]
		public bool ownAIBehaviourText = false;
		
		/// <summary>
		/// This field has no initializer here, so GetAIBehaviourText relies on it being set
		/// whenever ownAIBehaviourText is true. The same rule holds for each typed text field in
		/// this class.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("ownAIBehaviourText", true, endCheckGroup = true, autoInit = true)]
		public QuantityText aiBehaviourText;
		
		[ORKEditorHelp("Own AI Ruleset Text", "Use a different quantity text for AI rulesets.", "")]
		[ORKEditorInfo("AI Ruleset Quantity Text", "Optionally use a different quantity text for AI rulesets.", "")]
		public bool ownAIRulesetText = false;
		
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("ownAIRulesetText", true, endCheckGroup = true, autoInit = true)]
		public QuantityText aiRulesetText;
		
		[ORKEditorHelp("Own Crafting Recipe Text", "Use a different quantity text for crafting recipes.", "")]
		[ORKEditorInfo("Crafting Recipe Quantity Text", "Optionally use a different quantity text for crafting recipes.", "")]
		public bool ownCraftingRecipeText = false;
		
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("ownCraftingRecipeText", true, endCheckGroup = true, autoInit = true)]
		public QuantityText craftingRecipeText;
		
		[ORKEditorHelp("Own Currency Text", "Use a different quantity text for currencies.", "")]
		[ORKEditorInfo("Currency Quantity Text", "Optionally use a different quantity text for currencies.", "")]
		public bool ownCurrencyText = false;
		
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("ownCurrencyText", true, endCheckGroup = true, autoInit = true)]
		public QuantityText currencyText;
		
		[ORKEditorHelp("Own Equipment Text", "Use a different quantity text for equipment.", "")]
		[ORKEditorInfo("Equipment Quantity Text", "Optionally use a different quantity text for equipment.", "")]
		public bool ownEquipmentText = false;
		
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("ownEquipmentText", true, endCheckGroup = true, autoInit = true)]
		public QuantityText equipmentText;
		
		[ORKEditorHelp("Own Item Text", "Use a different quantity text for items.", "")]
		[ORKEditorInfo("Item Quantity Text", "Optionally use a different quantity text for items.", "")]
		public bool ownItemText = false;
		
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("ownItemText", true, endCheckGroup = true, autoInit = true)]
		public QuantityText itemText;
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="QuantityTextSettings"/> class.
		/// </summary>
		public QuantityTextSettings()
		{
		}
		
		
		/// <returns>Returns the formatted quantity text for the <see cref="IShortcut"/>.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public string GetText(IShortcut shortcut)
		{
			// The checks run in this order and the first match wins, so a shortcut that matches
			// more than one of these types gets the earliest matching text.
			if (shortcut is ItemShortcut)
			{
				return this.GetItemText(shortcut);
			}
			else if (shortcut is EquipShortcut)
			{
				return this.GetEquipmentText(shortcut);
			}
			else if (shortcut is MoneyShortcut)
			{
				// MoneyShortcut is routed to the currency text.
				return this.GetCurrencyText(shortcut);
			}
			else if (shortcut is CraftingRecipeShortcut)
			{
				return this.GetCraftingRecipeText(shortcut);
			}
			else if (shortcut is AIBehaviourShortcut)
			{
				// Both AI shortcut kinds have their own getters, so behaviours and rulesets can be
				// formatted differently.
				return this.GetAIBehaviourText(shortcut);
			}
			else if (shortcut is AIRulesetShortcut)
			{
				return this.GetAIRulesetText(shortcut);
			}
			// Reached for any other shortcut type and for null, because every is check is false
			// for null.
			return this.defaultText.GetText(shortcut);
		}
		
		/// <returns>Returns the formatted quantity text for the <see cref="ItemShortcut"/>.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public string GetItemText(IShortcut shortcut)
		{
			// With ownItemText false, an item shortcut is formatted by defaultText, exactly like
			// an unlisted type.
			if (this.ownItemText == true)
			{
				return this.itemText.GetText(shortcut);
			}
			return this.defaultText.GetText(shortcut);
		}
		
		/// <returns>Returns the formatted quantity text for the <see cref="EquipShortcut"/>.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public string GetEquipmentText(IShortcut shortcut)
		{
			// The flag only changes which QuantityText formats the value; the shortcut is passed
			// through unchanged.
			if (this.ownEquipmentText == true)
			{
				return this.equipmentText.GetText(shortcut);
			}
			return this.defaultText.GetText(shortcut);
		}
		
		/// <returns>Returns the formatted quantity text for the <see cref="MoneyShortcut"/>.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public string GetCurrencyText(IShortcut shortcut)
		{
			if (this.ownCurrencyText == true)
			{
				return this.currencyText.GetText(shortcut);
			}
			return this.defaultText.GetText(shortcut);
		}
		
		/// <returns>Returns the formatted quantity text for the <see cref="CraftingRecipeShortcut"/>.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public string GetCraftingRecipeText(IShortcut shortcut)
		{
			if (this.ownCraftingRecipeText == true)
			{
				return this.craftingRecipeText.GetText(shortcut);
			}
			return this.defaultText.GetText(shortcut);
		}
		
		/// <returns>Returns the formatted quantity text for the <see cref="AIBehaviourShortcut"/>.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public string GetAIBehaviourText(IShortcut shortcut)
		{
			// Same pattern as the other getters: the type-specific text is used only while its
			// flag is on.
			if (this.ownAIBehaviourText == true)
			{
				return this.aiBehaviourText.GetText(shortcut);
			}
			return this.defaultText.GetText(shortcut);
		}
		
		/// <returns>Returns the formatted quantity text for the <see cref="AIRulesetShortcut"/>.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public string GetAIRulesetText(IShortcut shortcut)
		{
			if (this.ownAIRulesetText == true)
			{
				return this.aiRulesetText.GetText(shortcut);
			}
			return this.defaultText.GetText(shortcut);
		}
	}
}
