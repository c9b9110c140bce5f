namespace MivoDor.Menu
{
	/// <summary>
	/// The action of a crafting list menu item.
	/// </summary>
	public enum CraftingListMenuItemType { Items, Create, Clear, Back, Cancel }
}
