namespace MivoDor
{
	/// <summary>
	/// The node editor's information about a node type: its help texts (name, description, ...)
	/// and the sub menus (e.g. "Value/Variable") it's listed in.
	/// </summary>
	public class NodeInfo
	{
		/// <summary>
		/// The help texts of the node type: name, description and further info.
		/// </summary>
		public string[] help;

		/// <summary>
		/// The sub menus the node type is listed in, empty lists the node type at the top.
		/// </summary>
		public string[] subMenu;

		/// <summary>
		/// Creates the information of a node type.
		/// </summary>
		/// <param name="help">The help texts: name, description and further info.</param>
		/// <param name="subMenu">The sub menus.</param>
		public NodeInfo(string[] help, string[] subMenu)
		{
			this.help = help;
			this.subMenu = subMenu != null ? subMenu : new string[0];
		}
	}
}
