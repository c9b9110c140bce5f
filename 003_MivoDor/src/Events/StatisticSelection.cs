namespace MivoDor.Events
{
	/// <summary>
	/// Selects a value of the game statistic: how often an item was used or how many of an item, weapon,
	/// armor, currency, AI behaviour, AI ruleset or crafting recipe were created.
	/// </summary>
	public class StatisticSelection : BaseData
	{
		[ORKEditorHelp("Used Item", "The number of uses of an item.\n" +
			"If disabled, the created quantity is used.", "")]
		public bool used = false;

		[ORKEditorHelp("Created Type", "Select the type of the created thing.", "")]
		[ORKEditorLayout("used", false, endCheckGroup = true)]
		public ItemDropType type = ItemDropType.Item;

		[ORKEditorHelp("ID", "The ID of the item (or weapon, armor, etc.).", "")]
		[ORKEditorLimit(0, false)]
		public int id = 0;


		/// <summary>
		/// Creates a statistic selection.
		/// </summary>
		public StatisticSelection()
		{
		}

		/// <summary>
		/// Gets the selected statistic value.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public float Get(BaseEvent baseEvent)
		{
			return this.used ? ORK.Statistic.GetUsed(this.id) : ORK.Statistic.GetCreated(this.id, this.type);
		}

		/// <summary>
		/// Gets the info text shown in the node editor.
		/// </summary>
		public string GetInfoText()
		{
			return (this.used ? "Used Item " : "Created " + this.type + " ") + this.id;
		}
	}
}
