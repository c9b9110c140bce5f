namespace MivoDor.Menu
{
	/// <summary>
	/// How the quantity of an exchange is chosen: one, all, or with a quantity selection.
	/// </summary>
	public class QuantityCall : BaseData
	{
		[ORKEditorHelp("Quantity Type", "Select how the quantity is chosen:\n" +
			"- Default: With the default quantity selection.\n- One: One item is exchanged.\n" +
			"- All: All items are exchanged.\n- Select: With a defined quantity selection.", "")]
		public QuantityType type = QuantityType.Default;

		[ORKEditorHelp("Quantity Selection", "Select the quantity selection that is used.", "")]
		[ORKEditorInfo(ORKDataType.QuantitySelections)]
		[ORKEditorLayout("type", QuantityType.Select, endCheckGroup = true)]
		public int selectionID = 0;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Menu.QuantityCall"/> class.
		/// </summary>
		public QuantityCall()
		{
		}

		/// <summary>
		/// Chooses the quantity of an exchange; one or all are exchanged at once, otherwise a
		/// quantity selection is shown.
		/// </summary>
		/// <returns>The shown quantity selection, or null.</returns>
		/// <param name="data">The exchange.</param>
		public QuantitySelection Call(QuantityData data)
		{
			if(QuantityType.One == this.type || data.maxQuantity == 1)
			{
				data.quantity = 1;
				data.Execute();
				return null;
			}
			else if(QuantityType.All == this.type)
			{
				data.quantity = data.maxQuantity;
				data.Execute();
				return null;
			}
			QuantitySelection selection = new QuantitySelection(
				ORK.QuantitySelections.Get(QuantityType.Select == this.type ? this.selectionID : 0), data);
			selection.Show();
			return selection;
		}
	}
}
