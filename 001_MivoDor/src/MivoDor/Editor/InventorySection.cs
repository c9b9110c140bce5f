/*
 * Inventory section of the editor, holding nine subsection names and nine tabs in matching order,
 * so name i labels tab i, such as "Armors" with ArmorsTab. The tabs are created once per section
 * instance, keeping their own selection state between redraws.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Inventory section.
	/// </summary>
	public sealed class InventorySection : ORKEditorSection 
	{
		#region Fields

		private string[]	subsections = 
			new string[]
			{
				"Inventory Settings", 
				"Item Types",
				"Currencies", 
				"Items",
				"Equipment Parts",
				"Weapons", 
				"Armors", 
				"Crafting Types",
				"Crafting Recipes",
			};

		/// <summary>
		/// Order must match subsections, since both arrays are returned as they stand.
		/// </summary>
		private ORKEditorTab[] tabs = 
			new ORKEditorTab[]
			{
				new InventorySettingsTab(), 
				new ItemTypesTab(),
				new CurrenciesTab(), 
				new ItemsTab(),
				new EquipmentPartsTab(),
				new WeaponsTab(), 
				new ArmorsTab(), 
				new CraftingTypesTab(),
				new CraftingRecipesTab(),
			};

		#endregion
		#region Properties

		public override string[] SUBSECTIONS
		{
			get
			{
				return this.subsections;
			}
		}
		public override ORKEditorTab[] TABS
		{
			get
			{
				return this.tabs;
			}
		}

		#endregion
	}
}
