using System;

namespace MivoDor
{
	/// <summary>
	/// The sub menus a node (event or formula step) is listed in.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class ORKNodeInfoAttribute : Attribute
	{
		/// <summary>
		/// The sub menus.
		/// </summary>
		public string[] subMenu;

		/// <summary>
		/// Lists the node in the sub menus.
		/// </summary>
		public ORKNodeInfoAttribute(params string[] subMenu)
		{
			this.subMenu = subMenu;
		}
	}
}
