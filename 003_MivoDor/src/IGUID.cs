namespace MivoDor
{
	/// <summary>
	/// Something with a unique ID in the running game.
	/// </summary>
	public interface IGUID
	{
		/// <summary>
		/// The unique ID.
		/// </summary>
		string GUID
		{
			get;
			set;
		}
	}
}
