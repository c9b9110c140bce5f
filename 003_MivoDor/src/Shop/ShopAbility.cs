/*
 * Offers an ability as a shop entry, sold either to one combatant or, as a group ability, to the
 * whole group.
 */
using System;
using System.Collections.Generic;
using MivoDor.Behaviours;

namespace MivoDor.Shop
{
	/// <summary>
	/// Shop ability class.
	/// </summary>
	public class ShopAbility : ShopBaseItem
	{
		public AbilitySelection ability = new AbilitySelection();
		[ORKEditorHelp("Group Ability", 
				"The ability will be sold to the group, i.e. " +
				"all group members will have access to it.\n" +
				"If disabled, it's only sold to one combatant.", "")]
		public bool isGroupAbility = false;
		
		
		public ShopAbility()
		{ }
		
		
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// Only data that holds abilityID at this level is passed on to the ability selection,
			// which reads its settings from it.
			if (data.Contains<int>("abilityID"))
			{
				this.ability.SetData(data);
			}
		}
		
		
		public override void AddShortcut(ref List<ShopWrapperShortcut> list)
		{
			if (this.CanSell())
			{
				// Quantity and price are computed for the active group's leader. When the quantity
				// isn't limited or the price isn't overridden, -1 is passed instead.
				list.Add(new ShopWrapperShortcut(
							new ShopAbilityShortcut(this.ability.abilityID, this.ability.level, this.isGroupAbility,
							this.limitQuantity ? (int)this.quantityValue.GetValue(ORK.Game.ActiveGroup.Leader) : -1),
							this.overridePrice ? (int)this.priceValue.GetValue(ORK.Game.ActiveGroup.Leader) : -1));
			}
		}
	}
}
