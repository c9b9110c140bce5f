/*
 * Holds per-language templates and list settings for showing a crafting recipe, and fills them for
 * a given combatant. GetContent writes the results into the caller's title and text strings
 * through ref parameters. The title is only written when useTitle is set, and the text is always
 * written. GetItemListText is called twice, once for the ingredients and once for the outcomes,
 * and its result replaces "%in" and "%out". Every template array is indexed by the current game
 * language.
 */
using System;

namespace MivoDor
{
	/// <summary>
	/// Crafting recipe layout.
	/// </summary>
	public class CraftingRecipeLayout : BaseData
	{
		#region Variables Declaration
		//-------------------------
		
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(labelText = "Title")]
		public bool useTitle = false;
		
		/// <summary>
		/// Only read when useTitle is set, so it needs an entry for the current language only in
		/// that case.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the information box.", "")]
		[ORKEditorInfo(expandWidth = true,
						label = new string[]{"%n = recipe name, %d = recipe description, %i = recipe icon",
									"%tn = type name, %td = type description, %ti = type icon"})]
		[ORKEditorArray(ORKDataType.LocalizedText)]
		[ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] title;
		
		/// <summary>
		/// Defaults to one identical template per language, laying out name, description,
		/// ingredients and outcomes on separate lines.
		/// </summary>
		[ORKEditorHelp("Text", "The text that will be displayed.", "")]
		[ORKEditorInfo("Content", "Define the text that will be used to display a recipe.\n" +
								"You can add the list of ingredients (%in) and outcomes (%out) using text codes. " +
								"The text codes will be replaced with the defined ingredients/outcome texts.",
								"", endFoldout = true, isTextArea = true, labelText = "Text",
							label = new string[]{"%n = recipe name, %d = recipe description, %i = recipe icon",
												"%tn = type name, %td = type description, %ti = type icon",
												"%in = ingredients, %out = outcome"})]
		[ORKEditorArray(ORKDataType.LocalizedText)]
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%n\n%d\n\nIngredient\n%in\n\nOutcome\n%out");
		
		/// <summary>
		/// The check is quantity &gt; 0, so with this enabled, negative quantities are skipped as
		/// well as zero.
		/// </summary>
		[ORKEditorHelp("Skip 0 Quantity", "Ingredients with a quantity of 0 will not be shown.", "")]
		[ORKEditorInfo("Ingredient Text", "The text that will be used to display an ingredient.\n" +
					"This text will be added for each ingredient of a recipe.", "")]
		public bool ingSkipZeroQuantity = false;

		/// <summary>
		/// When true, a newline joins the entries and ingSeparator is ignored.
		/// </summary>
		[ORKEditorHelp("Line Separation", "Ingredients will be in separate lines.\nIf disabled, you can define a separator.", "")]
		public bool ingSepLine = true;
		
		[ORKEditorHelp("Separator", "Define the separator between two ingredients.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("ingSepLine", false, endCheckGroup = true)]
		public string ingSeparator = ", ";
	
		[ORKEditorHelp("Ingredient Text", "The text that will be used to display an ingredient.\n" +
						"This text will be added for each ingredient of a recipe.", "")]
		[ORKEditorInfo(isTextArea = true, 
						separator = true,
						labelText = "Ingredient Text",
						label = new string[]{"%n = ingredient name, %d = ingredient description, %i = ingredient icon",
											"%a = available quantity, % = needed quantity"})]
		[ORKEditorArray(ORKDataType.LocalizedText)]
		public string[] ingredientText = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%n (%)");
		
		/// <summary>
		/// Only used when useIngNotAvail is set and this array is not null; otherwise missing
		/// ingredients use ingredientText.
		/// </summary>
		[ORKEditorHelp("Not Available Text", "The text that will be used to display an ingredient that isn't available " +
						"in a combatant's inventory.\nThis text will be added for each ingredient of a recipe.", "")]
		[ORKEditorInfo(endFoldout = true, isTextArea = true,
						label = new string[]{"%n = ingredient name, %d = ingredient description, %i = ingredient icon",
											"%a = available quantity, % = needed quantity"})]
		[ORKEditorArray(ORKDataType.LocalizedText)]
		[ORKEditorLayout("useIngNotAvail", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] ingNotAvailText;

		[ORKEditorHelp("Use Not Available Text", "Use a different text to display not available ingredients (i.e. ingredients not" +
						" in the combatant's inventory).\nIf disabled, available and not available ingredients will be" +
						" displayed using the same text.", "")]
		[ORKEditorInfo(separator = true, labelText = "Not Available Ingredient Text")]
		public bool useIngNotAvail = false;
		
		
		/// <summary>
		/// Same rule as for ingredients: with this set, only quantities above 0 are listed.
		/// </summary>
		[ORKEditorHelp("Skip 0 Quantity", "Outcomes with a quantity of 0 will not be shown.", "")]
		[ORKEditorInfo("Outcome", "The text that will be used to display an outcome.\n" +
					"This text will be added for each outcome of a recipe.", "")]
		public bool outSkipZeroQuantity = false;
		
		[ORKEditorHelp("Line Separation", "Outcomes will be in separate lines.\nIf disabled, you can define a separator.", "")]
		public bool outSepLine = true;
			
		/// <summary>
		/// Only used when outSepLine is false.
		/// </summary>
		[ORKEditorHelp("Separator", "Define the separator between two outcomes.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("outSepLine", false, endCheckGroup = true)]
		public string outSeparator = ", ";
	
		[ORKEditorHelp("Outcome", "The text that will be used to display an outcome.\n" +
						"This text will be added for each outcome of a recipe.", "")]
		[ORKEditorInfo(isTextArea = true, 
						separator = true,
						labelText = "Outcome Text",
						label = new string[]{"%n = outcome name, %d = outcome description, %i = outcome icon",
											"%a = available quantity, % = outcome quantity"})]
		[ORKEditorArray(ORKDataType.LocalizedText)]
		public string[] outcomeText = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%n (%)");
		
		/// <summary>
		/// Only used when useOutNotAvail is set and this array is not null; otherwise missing
		/// outcomes use outcomeText.
		/// </summary>
		[ORKEditorHelp("Not Available Text", "The text that will be used to display an outcome that isn't available " +
						"in a combatant's inventory.\nThis text will be added for each outcome of a recipe.", "")]
		[ORKEditorInfo(endFoldout = true, isTextArea = true,
						label = new string[]{"%n = outcome name, %d = outcome description, %i = outcome icon",
											"%a = available quantity, % = outcome quantity"})]
		[ORKEditorArray(ORKDataType.LocalizedText)]
		[ORKEditorLayout("useOutNotAvail", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] outNotAvailText;

		[ORKEditorHelp("Use Not Available Text", "Use a different text to display not available outcomes (i.e. outcomes not" +
						" in the combatant's inventory).\nIf disabled, available and not available outcomes will be" +
						" displayed using the same text.", "")]
		[ORKEditorInfo(separator = true, labelText = "Not Available Outcome Text")]
		public bool useOutNotAvail = false;
		
		//-------------------------
		#endregion
		
		#region Methods
		//-------------------------
		
		public CraftingRecipeLayout()
		{
		}
		
		public void GetContent(Combatant combatant, CraftingRecipeShortcut recipe, ref string tmpTitle, ref string tmpText)
		{
			// If either argument is null, both ref strings are left exactly as the caller passed
			// them.
			if(combatant != null && recipe != null)
			{
				this.GetContent(combatant, recipe.Setting, ref tmpTitle, ref tmpText);
			}
		}
		
		public void GetContent(Combatant combatant, CraftingRecipe recipe, ref string tmpTitle, ref string tmpText)
		{
			if(combatant != null && recipe != null)
			{
				// Looked up from the recipe's type ID and used for the %tn, %td and %ti codes.
				CraftingType craftingType = ORK.CraftingTypes.Get(recipe.typeID);
				// With the title disabled, tmpTitle keeps whatever value the caller passed in.
				if(useTitle)
				{
					tmpTitle = title[ORK.Game.Language]
																		.Replace("%n", recipe.GetName())
																		.Replace("%d", recipe.GetDescription())
																		.Replace("%i", recipe.GetIconTextCode())
																		.Replace("%tn", craftingType.GetName())
																		.Replace("%td", craftingType.GetDescription())
																		.Replace("%ti", craftingType.GetIconTextCode());
				}
				// "%in" must be replaced before "%i", which is why "%i" comes last; otherwise
				// "%in" would turn into the recipe icon followed by "n". The lists are inserted
				// after %n and %d, so codes inside them are not hit by those two.
				tmpText = text[ORK.Game.Language]
													.Replace("%n", recipe.GetName())
													.Replace("%d", recipe.GetDescription())
													.Replace("%tn", craftingType.GetName())
													.Replace("%td", craftingType.GetDescription())
													.Replace("%in", GetItemListText(
																				combatant,
																				recipe.ingredient,
																				ingredientText,
																				useIngNotAvail,
																				ingNotAvailText,
																				ingSkipZeroQuantity,
																				ingSepLine,
																				ingSeparator))
													.Replace("%out", GetItemListText(
																				combatant,
																				recipe.outcome,
																				outcomeText,
																				useOutNotAvail,
																				outNotAvailText,
																				outSkipZeroQuantity,
																				outSepLine,
																				outSeparator))
													.Replace("%ti", craftingType.GetIconTextCode())
													.Replace("%i", recipe.GetIconTextCode());
			}
		}
		
		/// <summary>
		/// Builds one text entry per listed item, joined by a newline or by the separator. The
		/// needed quantity comes from the item itself, and the available quantity is the
		/// combatant's inventory count.
		/// </summary>
		private string GetItemListText(Combatant combatant, ItemGain[] items, string[] availText, bool useNotAvail,
										string[] notAvailText, bool skipZeroQuantity, bool sepLine, string sep)
		{
			System.Text.StringBuilder output = new System.Text.StringBuilder();
			// Items is read without a null check, so the recipe's ingredient and outcome arrays
			// must exist.
			for(int i = 0; i < items.Length; i++)
			{
				int iamount = items[i].GetQuantity(combatant, combatant);
				// Skipped items add no separator, so quantities 2, 0 and 1 with skipping and ", "
				// give "A (2), C (1)".
				if(!skipZeroQuantity || iamount > 0)
				{
					// A separator is added only once something has been written, so the list never
					// starts with one.
					if(output.Length > 0)
					{
						output.Append(sepLine ? "\n" : sep);
					}
					// The not-available text is chosen only when it is enabled, the array exists
					// and the combatant's inventory does not have the item.
					if(useNotAvail && notAvailText != null && !items[i].Has(combatant.Inventory))
					{
						// The bare "%" is replaced last because it would match the start of every
						// other code; "%n (%)" for "Iron" needing 3 gives "Iron (3)".
						output.Append(notAvailText[ORK.Game.Language]
												.Replace("%n", items[i].GetName())
												.Replace("%d", items[i].GetDescription())
												.Replace("%i", items[i].GetIconTextCode())
												.Replace("%a", items[i].FormatQuantity(combatant.Inventory.GetCount(items[i])))
												.Replace("%", items[i].FormatQuantity(iamount)));
					}
					else
					{
						output.Append(availText[ORK.Game.Language]
												.Replace("%n", items[i].GetName())
												.Replace("%d", items[i].GetDescription())
												.Replace("%i", items[i].GetIconTextCode())
												.Replace("%a", items[i].FormatQuantity(combatant.Inventory.GetCount(items[i])))
												.Replace("%", items[i].FormatQuantity(iamount)));
					}
				}
			}
			// Returns an empty string when no item is listed.
			return output.ToString();
		}
		
		//-------------------------
		#endregion
	}
}
