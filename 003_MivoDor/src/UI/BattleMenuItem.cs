using System.Collections.Generic;

namespace MivoDor.UI
{
	/// <summary>
	/// An item of a battle menu: its type (defend, escape, shortcut slot, ...) and the settings of the type.
	/// </summary>
	public class BattleMenuItem : BaseData
	{
		/// <summary>
		/// The type of the battle menu item.
		/// </summary>
		[ORKEditorHelp("Type", "Select the type of the battle menu item.", "")]
		[ORKEditorInfo(settingBaseType = typeof(BaseBattleMenuItem), settingAutoSetup = "settings")]
		public string type = typeof(ShortcutSlotBattleMenuItem).ToString();

		/// <summary>
		/// The settings of the type.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public BaseBattleMenuItem settings = new ShortcutSlotBattleMenuItem();

		/// <summary>
		/// Creates a battle menu item.
		/// </summary>
		public BattleMenuItem()
		{
		}

		/// <summary>
		/// Creates the settings of the selected type, keeping the data of the old settings.
		/// </summary>
		/// <param name="fieldName">The field name.</param>
		public override void EditorAutoSetup(string fieldName)
		{
			if(this.settings == null || !this.settings.IsType(this.type))
			{
				DataObject data = this.settings != null ? this.settings.GetData() : null;
				object newType = ReflectionTypeHandler.Instance.CreateInstance(this.type, typeof(BaseBattleMenuItem));
				if(newType is BaseBattleMenuItem)
				{
					this.settings = (BaseBattleMenuItem)newType;
				}
				else
				{
					this.settings = new ShortcutSlotBattleMenuItem();
					this.type = this.settings.GetType().ToString();
				}
				this.settings.SetData(data);
			}
		}

		/// <summary>
		/// Adds the entries of the item to a battle menu list.
		/// </summary>
		/// <param name="list">The list.</param>
		/// <param name="owner">The combatant using the battle menu.</param>
		/// <param name="bm">The battle menu.</param>
		public void AddToMenu(ref List<BMItem> list, Combatant owner, BattleMenu bm)
		{
			if(this.settings != null)
			{
				this.settings.AddToMenu(ref list, owner, bm, this);
			}
		}
	}
}
