using UnityEngine;

namespace MivoDor.Menu
{
	/// <summary>
	/// A button of a crafting list menu part.
	/// </summary>
	public class CraftingListMenuItem : BaseData
	{
	}
}
