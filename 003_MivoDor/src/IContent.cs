namespace MivoDor
{
	/// <summary>
	/// A content that belongs to a type and has an info text.
	/// </summary>
	public interface IContent : IContentSimple
	{
		/// <summary>
		/// The ID of the content's type.
		/// </summary>
		int TypeID
		{
			get;
		}

		/// <summary>
		/// Gets the content of the type.
		/// </summary>
		IContentSimple GetTypeContent();

		/// <summary>
		/// Gets the info text for a combatant.
		/// </summary>
		string GetInfo(Combatant combatant);
	}
}
