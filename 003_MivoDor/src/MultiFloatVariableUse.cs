namespace MivoDor
{
	/// <summary>
	/// How to use multi float variables.
	/// </summary>
	public enum MultiFloatVariableUse { First, Lowest, Highest, Average, 
		/// <summary>
		/// Add through Divide combine the values in turn, in list order.
		/// </summary>
		Add, Sub, Multiply, Divide }
}
