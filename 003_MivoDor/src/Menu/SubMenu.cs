using UnityEngine;

namespace MivoDor.Menu
{
	/// <summary>
	/// A sub menu of a menu item.
	/// </summary>
	public class SubMenu : BaseData
	{
	}
}
