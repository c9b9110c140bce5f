using System;
using MivoDor.XML;

namespace MivoDor
{
	/// <summary>
	/// The written form of a data object: its XML text (optionally encrypted) and the assets it
	/// references by index.
	/// </summary>
	[Serializable]
	public class ORKDataFile
	{
		/// <summary>
		/// The name of the file.
		/// </summary>
		public string name = "";

		/// <summary>
		/// The XML text, encrypted if encrypted is set.
		/// </summary>
		public string data = "";

		/// <summary>
		/// True if the data is encrypted.
		/// </summary>
		public bool encrypted = false;

		/// <summary>
		/// The assets the XML references by index.
		/// </summary>
		public UnityEngine.Object[] assets = new UnityEngine.Object[0];

		/// <summary>
		/// Creates an empty data file.
		/// </summary>
		public ORKDataFile()
		{
		}

		/// <summary>
		/// Creates a data file from the XML text and assets.
		/// </summary>
		public ORKDataFile(string name, string xml, bool encrypt, UnityEngine.Object[] assets)
		{
			this.name = name;
			this.encrypted = encrypt && ORKCore.SecurityHandler != null;
			this.data = this.encrypted ? ORKCore.SecurityHandler.SaveGame(xml) : xml;
			this.assets = assets;
		}

		/// <summary>
		/// Returns the plain XML text.
		/// </summary>
		public string GetXML()
		{
			return this.encrypted ? ORKCore.SecurityHandler.LoadGame(this.data) : this.data;
		}

		/// <summary>
		/// Reads the data object back.
		/// </summary>
		public DataObject ToDataObject()
		{
			return new XMLParser(this.GetXML(), this.assets).Parse();
		}
	}
}
