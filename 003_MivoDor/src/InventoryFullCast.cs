using MivoDor;

namespace MivoDor
{
	/// <summary>
	/// Status effect cast on inventory filled.
	/// The data is only used if the status effect is cast.
	/// </summary>
	public class InventoryFullCast : BaseData
	{
		/// <summary>
		/// INVENTORY FULL CAST
		/// The data is only used if the status effect is cast.
		/// </summary>
		public InventoryFullCast()
		{
			// Defaults to casting once the inventory is at least half full; the check is a float
			// percentage, so fractional thresholds are allowed.
			this.percent = 50;
			this.effectID = 0;
		}



		[ORKEditorHelp("Filled (%)", "The status effect will be cast if the inventory is filled with at least to this percentage.", "")]
		public float percent;
		/// <summary>
		/// Holds a status effect ID, not an index into this list; 0 selects the first configured
		/// effect.
		/// </summary>
		[ORKEditorHelp("Status Effect", "Select the status effect that will be cast if the inventory is filled to the set percentage.\n" +
			"Note that only one of the effects can be active at a time.", "")]
		public int effectID;
	}
}
