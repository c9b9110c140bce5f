using UnityEngine;

namespace MivoDor.Menu
{
	/// <summary>
	/// A button of a button list menu part.
	/// </summary>
	public class ButtonListMenuItem : BaseData
	{
	}
}
