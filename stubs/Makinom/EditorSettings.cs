// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using UnityEngine;

namespace Makinom
{
	/// <summary>
	/// The editor settings: the colours of the schematic nodes.
	/// </summary>
	public class EditorSettings
	{
		/// <summary>
		/// The colour of nodes that start machines and events.
		/// </summary>
		public Color machineNodeColor = new Color(0.5f, 0.7f, 1.0f, 1.0f);

		/// <summary>
		/// The colour of nodes that change values.
		/// </summary>
		public Color valueNodeColor = new Color(0.6f, 1.0f, 0.6f, 1.0f);
	}
}
