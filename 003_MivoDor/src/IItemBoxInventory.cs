namespace MivoDor
{
	/// <summary>
	/// An inventory of an item box.
	/// </summary>
	public interface IItemBoxInventory
	{
		/// <summary>
		/// The content displayed for the item box.
		/// </summary>
		IContent Content
		{
			get;
		}

		/// <summary>
		/// Whether the item box has a space limit.
		/// </summary>
		bool UseSpaceLimit
		{
			get;
		}

		/// <summary>
		/// Gets the space limit of the item box.
		/// </summary>
		float GetInventoryLimit();
	}
}
