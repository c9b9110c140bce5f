namespace MivoDor
{
	/// <summary>
	/// How items are added to item boxes.
	/// </summary>
	public class ItemBoxCollectionSettings : BaseData
	{
		/// <summary>
		/// Whether item boxes use the inventory add types (stacking and splitting).
		/// </summary>
		[ORKEditorHelp("Use Inventory Add Type", "Item boxes use the add type of the items and equipment (e.g. auto stacking).\n" +
			"If disabled, each added item or equipment is added as it is.", "")]
		public bool useInventoryAddType = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ItemBoxCollectionSettings"/> class.
		/// </summary>
		public ItemBoxCollectionSettings()
		{
		}
	}
}
