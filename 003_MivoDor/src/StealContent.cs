/*
 * Holds a combatant's steal settings for items and for money; it has no logic of its own. Each
 * half has an enable toggle, a chance factor and a 'steal once' flag. The editor layout attributes
 * show the nested fields only while their toggle is set. The item half can name a fixed item by
 * type and ID; without a fixed item, the help text says a random inventory item is stolen.
 */
using System;
using MivoDor;
using UnityEngine;
using UnityEngine.UI;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Class for stealing.
	/// </summary>
	[Serializable]
	public class StealContent : BaseData
	{
		[ORKEditorHelp("Steal Item", "Items can be stolen from the combatant.", "")]
		[ORKEditorInfo(labelText = "Steal Item Settings")]
		public bool stealItem = false;
		/// <summary>
		/// Multiplies the ability's steal chance. Example: a 50 % chance with a factor of 0.5 gives
		/// 25 %, and a factor of 1 leaves it unchanged.
		/// </summary>
		[ORKEditorHelp("Steal Factor", "The steal chance is multiplied by this number.\nE.g. if an ability has a steal chance of 50 % (including bonuses) " +
			"and the steal factor is 0.5, the steal chance will be reduced to 25 %.", "")]
		[ORKEditorLayout("stealItem", true)]
		public float stealItemFactor = 1.0f;
		[ORKEditorHelp("Fix Item", "A defined item will be stolen.\nIf not set, a random item from the inventory will be stolen.\n" +
			"This setting wont be used if the abilities steal settings use a fix item.", "")]
		public bool stealFixItem = true;
		/// <summary>
		/// This field and stealItemID sit in a nested group that depends on stealFixItem, inside
		/// the stealItem group.
		/// </summary>
		[ORKEditorHelp("Type", "Which type of item can be stolen.\nEither item, weapon, armor or currency (money).", "")]
		[ORKEditorLayout("stealFixItem", true)]
		public ItemDropTypeSimple stealItemType = ItemDropTypeSimple.Item;
		/// <summary>
		/// The popup reads stealItemType through itemFieldName, so the same ID means different
		/// things for an item, weapon, armor or currency.
		/// </summary>
		[ORKEditorHelp("Item", "Set the item, weapon, armor or currency that can be stolen from this combatant.", "")]
		[ORKEditorInfo(isPopup = true, itemFieldName = "stealItemType")]
		[ORKEditorLayout(endCheckGroup = true)]
		public int stealItemID = 0;
		/// <summary>
		/// endCheckGroup here closes the outer stealItem group, so the money settings after it are
		/// always shown.
		/// </summary>
		[ORKEditorHelp("Steal Once", "If enabled, the item can be stolen only once.\nIf not set, the item can be stolen multiple times.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool stealItemOnce = false;
		[ORKEditorHelp("Steal Money", "Money can be stolen from the combatant.", "")]
		[ORKEditorInfo(separator = true, labelText = "Steal Money Settings")]
		public bool stealMoney = false;
		/// <summary>
		/// Works the same way as stealItemFactor, but for the money steal chance.
		/// </summary>
		[ORKEditorHelp("Steal Factor", "The steal chance is multiplied by this number.\nE.g. if an ability has a steal chance of 50 % (including bonuses) " +
			"and the steal factor is 0.5, the steal chance will be reduced to 25 %.", "")]
		[ORKEditorLayout("stealMoney", true)]
		public float stealMoneyFactor = 1.0f;
		/// <summary>
		/// The editor limit attribute bounds this amount with 0.
		/// </summary>
		[ORKEditorHelp("Money Amount", "The amount of money that can be stolen.", "")]
		[ORKEditorLimit(0, false)]
		public int stealMoneyAmount = 0;
		[ORKEditorHelp("Steal Once", "If enabled, the money can be stolen only once.\nIf not set, the money can be stolen multiple times.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool stealMoneyOnce = false;

		public StealContent()
		{
		}
	}
}
