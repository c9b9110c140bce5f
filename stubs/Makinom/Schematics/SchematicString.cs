// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
namespace Makinom.Schematics
{
	/// <summary>
	/// A text value of a node.
	/// </summary>
	public class SchematicString
	{
		/// <summary>
		/// The text.
		/// </summary>
		public string value = "";

		/// <summary>
		/// Returns the text for the machine.
		/// </summary>
		/// <param name="schematic">The machine.</param>
		public string GetValue(Schematic schematic)
		{
			return this.value;
		}

		/// <summary>
		/// The text.
		/// </summary>
		public override string ToString()
		{
			return this.value;
		}
	}
}
