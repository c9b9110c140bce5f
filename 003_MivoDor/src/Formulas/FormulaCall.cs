namespace MivoDor.Formulas
{
	/// <summary>
	/// The data of a formula calculation: the current value, the user, the target and the selected data.
	/// </summary>
	public class FormulaCall
	{
		/// <summary>
		/// The current value of the formula, starts with the initial value.
		/// </summary>
		public float result = 0;

		/// <summary>
		/// The user of the formula.
		/// </summary>
		public Combatant user;

		/// <summary>
		/// The target of the formula.
		/// </summary>
		public Combatant target;

		/// <summary>
		/// The selected data passed to the formula.
		/// </summary>
		public SelectedDataHandler selectedData;

		/// <summary>
		/// True if the formula calculates a preview value (e.g. status value previews in menus).
		/// </summary>
		public bool isPreview = false;


		/// <summary>
		/// Creates a new formula call.
		/// </summary>
		/// <param name="initialValue">The initial value of the formula.</param>
		/// <param name="user">The user.</param>
		/// <param name="target">The target.</param>
		public FormulaCall(float initialValue, Combatant user, Combatant target) : this(initialValue, user, target, null)
		{
		}

		/// <summary>
		/// Creates a new formula call.
		/// </summary>
		/// <param name="initialValue">The initial value of the formula.</param>
		/// <param name="user">The user.</param>
		/// <param name="target">The target.</param>
		/// <param name="selectedData">The selected data, null creates empty selected data.</param>
		public FormulaCall(float initialValue, Combatant user, Combatant target, SelectedDataHandler selectedData)
		{
			this.result = initialValue;
			this.user = user;
			this.target = target;
			this.selectedData = selectedData != null ? selectedData : new SelectedDataHandler();
		}
	}
}
