namespace MivoDor
{
	/// <summary>
	/// A content with custom text codes.
	/// </summary>
	public interface ICustomTextCodes
	{
		/// <summary>
		/// Replaces the custom text codes in a text.
		/// </summary>
		void ReplaceCustomTextCodes(ref string text);
	}
}
