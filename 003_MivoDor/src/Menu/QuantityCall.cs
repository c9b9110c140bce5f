using UnityEngine;

namespace MivoDor.Menu
{
	/// <summary>
	/// Which quantity selection is used.
	/// </summary>
	public class QuantityCall : BaseData
	{
	}
}
