namespace MivoDor
{
	/// <summary>
	/// How the items of a crafting list are matched with crafting recipes: exactly, the first
	/// possible recipe, or as many recipes as possible.
	/// </summary>
	public enum CraftingListCreationType { Exact, One, Multi }
}
