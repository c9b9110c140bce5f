namespace MivoDor
{
	/// <summary>
	/// Describes a move of a data entry in the editor: the direction and the two swapped indices.
	/// </summary>
	public class DataMoveInformation
	{
		/// <summary>
		/// The entry was moved down (else up).
		/// </summary>
		public bool down = false;

		/// <summary>
		/// The index of the moved entry.
		/// </summary>
		public int index = -1;

		/// <summary>
		/// An additional index (e.g. a sub-entry), -1 if not used.
		/// </summary>
		public int index2 = -1;

		/// <summary>
		/// Creates the move information.
		/// </summary>
		public DataMoveInformation(bool down, int index, int index2)
		{
			this.down = down;
			this.index = index;
			this.index2 = index2;
		}
	}
}
