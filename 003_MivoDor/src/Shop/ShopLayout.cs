using UnityEngine;

namespace MivoDor.Shop
{
	/// <summary>
	/// The layout of a shop screen.
	/// </summary>
	public class ShopLayout : BaseLanguageData
	{
	}
}
