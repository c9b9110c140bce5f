using System;
using System.Collections.Generic;

namespace MivoDor.UI
{
	/// <summary>
	/// Base battle menu item (and base for other battle menu item types).
	/// </summary>
	public abstract class BaseBattleMenuItem : BaseTypeData
	{
		/// <summary>
		/// Determines whether the battle menu item is the specified type.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the battle menu item is the specified type; otherwise, <c>false</c>.
		/// </returns>
		/// <param name="type">Type.</param>
		public abstract bool IsType(BMItemType type);

		/// <summary>
		/// Adds to the battle menu.
		/// </summary>
		/// <param name="list">List.</param>
		/// <param name="owner">Owner.</param>
		/// <param name="bm">Battle menu.</param>
		/// <param name="parent">Parent.</param>
		public abstract void AddToMenu(ref List<BMItem> list, Combatant owner, BattleMenu bm, BattleMenuItem parent);

		/// <summary>
		/// Gets the type namespace.
		/// </summary>
		/// <returns>The type namespace.</returns>
		protected override string GetTypeNamespace()
		{
			// Prefix used when resolving the type names of derived items.
			return "UI.";
		}

		//settings (mcd = generated settings mark)
		/***mcd***/ //container
		
		// ui
		[ORKEditorInfoAttribute(separator = true)]
		public PlaceCustomChoiceSkin customSkin = new PlaceCustomChoiceSkin();
		
		/***mcd***/ //endcontainer
		//end/settings
	}
}
