using UnityEngine;

namespace MivoDor.Menu
{
	/// <summary>
	/// The data of a quantity selection.
	/// </summary>
	public class QuantityData
	{
	}
}
