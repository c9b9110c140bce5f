using System;
using System.Collections.Generic;

namespace MivoDor.UI
{
	/// <summary>
	/// Switch menu user battle menu item.
	/// </summary>
	public class SwitchMenuUserBattleMenuItem : BaseBattleMenuItem
	{
        //settings (mcd = generated settings mark)
        /***mcd***/ //container
		
		// switch type
		[ORKEditorHelpAttribute("Next/Previous", "If enabled, the next menu user is used.\n" +
			"If disabled, the previous menu user is used.", "")]
		public bool next;
		
		// button
		[ORKEditorInfoAttribute(separator = true, labelText = "Button Content")]
		public TextImageDescriptionContent[] button;
		
		/***mcd***/ //endcontainer
        //end/settings


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.SwitchMenuUserBattleMenuItem"/> class.
		/// </summary>
		public SwitchMenuUserBattleMenuItem()
		{
			// Defaults to switching to the next menu user.
			this.next = true;
			this.button = ORK.Languages.CreateArray<TextImageDescriptionContent>();
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.SwitchMenuUserBattleMenuItem"/> class.
		/// </summary>
		/// <param name="data">Data.</param>
		public SwitchMenuUserBattleMenuItem(DataObject data)
		{
			this.next = true;
			this.button = ORK.Languages.CreateArray<TextImageDescriptionContent>();
			
			this.SetData(data);
		}

		/// <summary>
		/// Determines whether the battle menu item is the specified type.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the battle menu item is the specified type; otherwise, <c>false</c>.
		/// </returns>
		/// <param name="type">Type.</param>
		public override bool IsType(BMItemType type)
		{
			return (BMItemType.SwitchMenuUser == type);
		}

		/// <summary>
		/// Adds to the battle menu.
		/// </summary>
		/// <param name="list">List.</param>
		/// <param name="owner">Owner.</param>
		/// <param name="bm">Battle menu.</param>
		/// <param name="parent">Parent.</param>
		public override void AddToMenu(ref List<BMItem> list, Combatant owner, BattleMenu bm, BattleMenuItem parent)
		{
			// Built with the battle menu's layout and skinned with this item's custom skin.
			ChoiceContent content = bm.contentLayout.GetChoiceContent(this.button);
			this.customSkin.SetSkin(content);

			list.Add(new SwitchMenuUserBMItem(content, this.next));
		}
	}
}
