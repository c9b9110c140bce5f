// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
namespace Makinom
{
	/// <summary>
	/// The XML text of a data object, stored encoded if set.
	/// </summary>
	public class DataFile
	{
		private string text = "";

		private bool encrypted = false;

		/// <summary>
		/// Creates the data file from the XML text.
		/// </summary>
		/// <param name="xml">The XML text.</param>
		/// <param name="encrypt">Stores the text encoded.</param>
		public DataFile(string xml, bool encrypt)
		{
			this.encrypted = encrypt;
			this.text = encrypt ? MakiCore.SecurityHandler.SaveGame(xml) : xml;
		}

		/// <summary>
		/// Returns the XML text.
		/// </summary>
		public string GetXML()
		{
			return this.encrypted ? MakiCore.SecurityHandler.LoadGame(this.text) : this.text;
		}
	}
}
