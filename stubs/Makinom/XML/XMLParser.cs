// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System.Globalization;
using System.Xml;
using UnityEngine;

namespace Makinom.XML
{
	/// <summary>
	/// Reads the XML text a data object was written to back into a data object.
	/// </summary>
	public class XMLParser
	{
		private string text;

		/// <summary>
		/// Creates a parser for the XML text.
		/// </summary>
		/// <param name="text">The XML text.</param>
		/// <param name="assets">Assets referenced by the data (the framework's save data references none).</param>
		public XMLParser(string text, UnityEngine.Object[] assets)
		{
			this.text = text;
		}

		/// <summary>
		/// Parses the text; empty text gives an empty data object.
		/// </summary>
		public DataObject Parse()
		{
			DataObject data = new DataObject();
			if(!string.IsNullOrEmpty(this.text))
			{
				XmlDocument document = new XmlDocument();
				document.LoadXml(this.text);
				this.Read(document.DocumentElement, data);
			}
			return data;
		}

		private void Read(XmlElement parent, DataObject data)
		{
			foreach(XmlNode node in parent.ChildNodes)
			{
				XmlElement element = node as XmlElement;
				if(element == null)
				{
					continue;
				}
				string key = element.GetAttribute("n");
				string type = element.GetAttribute("t");
				string value = element.InnerText;
				if(type == "o")
				{
					DataObject file = new DataObject();
					this.Read(element, file);
					data.Set(key, file);
				}
				else if(type == "s")
				{
					data.Set(key, value);
				}
				else if(type == "b")
				{
					data.Set(key, bool.Parse(value));
				}
				else if(type == "i")
				{
					data.Set(key, int.Parse(value, CultureInfo.InvariantCulture));
				}
				else if(type == "f")
				{
					data.Set(key, float.Parse(value, CultureInfo.InvariantCulture));
				}
				else if(type == "v")
				{
					string[] parts = value.Split(' ');
					data.Set(key, new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture),
						float.Parse(parts[1], CultureInfo.InvariantCulture),
						float.Parse(parts[2], CultureInfo.InvariantCulture)));
				}
			}
		}
	}
}
