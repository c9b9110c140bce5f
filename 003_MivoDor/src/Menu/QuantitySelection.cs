using UnityEngine;

namespace MivoDor.Menu
{
	/// <summary>
	/// A quantity selection box.
	/// </summary>
	public class QuantitySelection
	{
	}
}
