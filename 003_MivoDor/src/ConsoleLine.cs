namespace MivoDor
{
	/// <summary>
	/// A line of the console and its console type.
	/// </summary>
	public class ConsoleLine
	{
		/// <summary>
		/// The text of the line.
		/// </summary>
		public string text;

		/// <summary>
		/// The console type of the line.
		/// </summary>
		public int typeID;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ConsoleLine"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="typeID">The console type.</param>
		public ConsoleLine(string text, int typeID)
		{
			this.text = text;
			this.typeID = typeID;
		}
	}
}
