using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Stealing items and money from a target.
	/// </summary>
	public class StealChance : BaseData
	{
		/// <summary>
		/// Items are stolen.
		/// </summary>
		[ORKEditorHelp("Steal Item", "An item is stolen from the target (as the target's steal settings allow).", "")]
		public bool stealItem = false;

		/// <summary>
		/// The chance (%) of stealing an item.
		/// </summary>
		[ORKEditorLayout("stealItem", true, endCheckGroup = true, autoInit = true)]
		public FloatValue itemChance = new FloatValue(50);

		/// <summary>
		/// Money is stolen.
		/// </summary>
		[ORKEditorHelp("Steal Money", "Money is stolen from the target (as the target's steal settings allow).", "")]
		public bool stealMoney = false;

		/// <summary>
		/// The chance (%) of stealing money.
		/// </summary>
		[ORKEditorLayout("stealMoney", true, endCheckGroup = true, autoInit = true)]
		public FloatValue moneyChance = new FloatValue(50);

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public StealChance()
		{
		}

		/// <summary>
		/// Steals from a target what its steal settings allow into the user's inventory: the
		/// chances (with the user's steal bonuses) are multiplied by the target's steal factors.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="target">The target.</param>
		/// <param name="localVariables">The local variables.</param>
		/// <param name="selectedData">The selected data.</param>
		public void Steal(Combatant user, Combatant target, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			if(user == null || target == null)
			{
				return;
			}
			StealContent content = target.Setting.steal;
			if(this.stealItem && content.stealItem && !(content.stealItemOnce && target.Battle.ItemStolen) &&
				ORK.GameSettings.CheckRandom(content.stealItemFactor *
				(this.itemChance.GetValue(user, target, localVariables, selectedData) + user.Status.GetItemStealBonus())))
			{
				IShortcut item = null;
				if(content.stealFixItem)
				{
					ItemGainSimple gain = new ItemGainSimple();
					gain.type = EnumConverter.ConvertFromSimple(content.stealItemType);
					gain.id = content.stealItemID;
					item = gain.CreateShortcut();
				}
				else
				{
					List<IInventoryShortcut> list = target.Inventory.GetStealable(true, true, true);
					if(list.Count > 0)
					{
						item = list[UnityEngine.Random.Range(0, list.Count)].GetCopy(1);
						target.Inventory.Remove(item, 1, false, false);
					}
				}
				if(item != null)
				{
					target.Battle.ItemStolen = true;
					user.Inventory.AddAccess(item, true, true, true);
				}
			}
			if(this.stealMoney && content.stealMoney && !(content.stealMoneyOnce && target.Battle.MoneyStolen) &&
				ORK.GameSettings.CheckRandom(content.stealMoneyFactor *
				(this.moneyChance.GetValue(user, target, localVariables, selectedData) + user.Status.GetMoneyStealBonus())))
			{
				target.Battle.MoneyStolen = true;
				user.Inventory.AddAccess(new MoneyShortcut(0, content.stealMoneyAmount), true, true, true);
			}
		}
	}
}
