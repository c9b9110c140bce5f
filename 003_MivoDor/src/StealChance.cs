using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Stealing loot (items and money) from a target.
	/// </summary>
	public class StealChance : BaseData
	{
		/// <summary>
		/// Items are stolen.
		/// </summary>
		[ORKEditorHelp("Steal Item", "An item of the target's loot is stolen.", "")]
		public bool stealItem = false;

		/// <summary>
		/// The chance (%) of stealing an item.
		/// </summary>
		[ORKEditorLayout("stealItem", true, endCheckGroup = true, autoInit = true)]
		public FloatValue itemChance = new FloatValue(50);

		/// <summary>
		/// Money is stolen.
		/// </summary>
		[ORKEditorHelp("Steal Money", "The money of the target's loot is stolen.", "")]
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
		/// Steals from the loot of a target into the user's inventory; the user's steal bonuses add
		/// to the chances.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="target">The target.</param>
		/// <param name="localVariables">The local variables.</param>
		/// <param name="selectedData">The selected data.</param>
		public void Steal(Combatant user, Combatant target, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			if(user == null || target == null || target.Group == null)
			{
				return;
			}
			List<IShortcut> loot = target.Group.Loot;
			if(this.stealItem && ORK.GameSettings.CheckRandom(
				this.itemChance.GetValue(user, target, localVariables, selectedData) + user.Status.GetItemStealBonus()))
			{
				for(int i = 0; i < loot.Count; i++)
				{
					if(!(loot[i] is MoneyShortcut))
					{
						IShortcut item = loot[i];
						loot.RemoveAt(i);
						user.Inventory.AddAccess(item, true, true, true);
						break;
					}
				}
			}
			if(this.stealMoney && ORK.GameSettings.CheckRandom(
				this.moneyChance.GetValue(user, target, localVariables, selectedData) + user.Status.GetMoneyStealBonus()))
			{
				for(int i = 0; i < loot.Count; i++)
				{
					if(loot[i] is MoneyShortcut)
					{
						IShortcut money = loot[i];
						loot.RemoveAt(i);
						user.Inventory.AddAccess(money, true, true, true);
						break;
					}
				}
			}
		}
	}
}
