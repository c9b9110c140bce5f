namespace MivoDor
{
	/// <summary>
	/// A shortcut that an inventory holds: it can be split, takes space and stacks.
	/// </summary>
	public interface IInventoryShortcut : IShortcut, IGUID, ITimestamp, IVariableSource, IMarkNewContent
	{
		/// <summary>
		/// Splits the given quantity off into a new shortcut.
		/// </summary>
		IInventoryShortcut Split(int newQuantity);

		/// <summary>
		/// The item type ID.
		/// </summary>
		int ItemTypeID
		{
			get;
		}

		/// <summary>
		/// How the shortcut is added to an inventory.
		/// </summary>
		InventoryAddType InventoryAddType
		{
			get;
		}

		/// <summary>
		/// Whether the inventory space is counted per stack instead of per quantity.
		/// </summary>
		bool InventorySpacePerStack
		{
			get;
		}

		/// <summary>
		/// The inventory space the quantity occupies.
		/// </summary>
		float GetOccupiedSpace(int quantity);

		/// <summary>
		/// The maximum quantity of one stack.
		/// </summary>
		int StackLimit
		{
			get;
		}

		/// <summary>
		/// Whether the shortcut can be stolen.
		/// </summary>
		bool Stealable
		{
			get;
		}

		/// <summary>
		/// Whether the shortcut can be sold.
		/// </summary>
		bool Sellable
		{
			get;
		}

		/// <summary>
		/// Marks the shortcut as new content when first added.
		/// </summary>
		bool MarkFirstAdd();

		/// <summary>
		/// Marks the shortcut as new content on each add.
		/// </summary>
		bool MarkEachAdd();

		/// <summary>
		/// Marks the shortcut as new content on each change.
		/// </summary>
		bool MarkEachChange();

		/// <summary>
		/// Unmarks the new content when viewed.
		/// </summary>
		bool UnmarkView(Combatant owner, int unmarkID);

		/// <summary>
		/// Unmarks the new content when selected.
		/// </summary>
		bool UnmarkSelection(Combatant owner, int unmarkID);
	}
}
