namespace MivoDor
{
	/// <summary>
	/// A content that can be marked as new.
	/// </summary>
	public interface IMarkNewContent
	{
		/// <summary>
		/// Whether the content is marked as new.
		/// </summary>
		bool IsNewContent
		{
			get;
			set;
		}

		/// <summary>
		/// Removes a single mark ID from the content.
		/// </summary>
		void UnmarkID(int id);
	}
}
