namespace MivoDor
{
	/// <summary>
	/// A choice that is told when its box opens.
	/// </summary>
	public interface IChoiceOpen : IChoice
	{
		/// <summary>
		/// Called when the box starts opening.
		/// </summary>
		void Opening(GUIBox origin);
	}
}
