namespace MivoDor
{
	/// <summary>
	/// Called when the calculation of an action has finished.
	/// </summary>
	/// <param name="results">The results of the calculation, or <c>null</c> if nothing was calculated.</param>
	public delegate void ActionCalculationFinished(ActionResults results);
}
