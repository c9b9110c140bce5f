// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using Makinom.Schematics;
using UnityEngine;

namespace Makinom
{
	/// <summary>
	/// A schematic: its nodes, run from the first (index 0), each node naming its next by index.
	/// </summary>
	public class MakinomSchematicAsset : ScriptableObject
	{
		/// <summary>
		/// The nodes of the schematic.
		/// </summary>
		public BaseSchematicNode[] nodes = new BaseSchematicNode[0];
	}
}
