namespace MivoDor
{
	/// <summary>
	/// Compresses and decompresses save game texts.
	/// </summary>
	public interface ICompressionHandler
	{
		/// <summary>
		/// Compresses the text.
		/// </summary>
		string CompressString(string text);

		/// <summary>
		/// Decompresses the text.
		/// </summary>
		string DecompressString(string text);
	}
}
