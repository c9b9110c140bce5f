namespace MivoDor.Formulas
{
	/// <summary>
	/// A step of a formula: changes the formula's current value and returns the next step.
	/// </summary>
	public abstract class BaseFormulaStep : BaseNode
	{
		/// <summary>
		/// Calculates the step.
		/// </summary>
		/// <param name="call">The formula call holding the current value.</param>
		/// <returns>The index of the next step, an index outside the step list ends the formula.</returns>
		public abstract int Calculate(FormulaCall call);
	}
}
