// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System;

namespace Makinom
{
	/// <summary>
	/// The category under which the schematic editor lists a node.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class NodeInfoAttribute : Attribute
	{
		/// <summary>
		/// Lists the node in the category.
		/// </summary>
		public NodeInfoAttribute(string category)
		{
		}
	}
}
