/*
 * Declares menu item and action enums and three quantity callbacks. AddQuantity returns bool,
 * while MoneyQuantity and RemoveQuantity return nothing.
 */
namespace MivoDor.Menu
{
	public delegate bool AddQuantity(IShortcut shortcut, bool showNotification, bool showConsole, bool markNewContent);

	public enum ButtonListMenuItemType { MenuScreen, Save, Load, ExitGame, GlobalEvent, Close, GameEvent }

	public enum GroupMenuAction { Change, Remove, Screen, Back, Cancel, GameEvent, Sort, Transfer, ChangeReserve, RemoveReserve }

	public enum ManagerMenuItemType { DefaultAction, ChangeTypes, ShortcutSlot, GlobalEvent, GameEvent, Close, Back }

	/// <summary>
	/// None sits at 9, so a default MenuActionType is Use (0), not None.
	/// </summary>
	public enum MenuActionType { Use, Give, Remove, Drop, Back, Cancel, LevelUp, AssignShortcut, CraftingList, None, GameEvent }

	public delegate void MoneyQuantity(int currencyID, int quantity, bool showNotification, bool showConsole);

	public delegate void RemoveQuantity(IShortcut shortcut, int quantity, bool showNotification, bool showConsole);
}
