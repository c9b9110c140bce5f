using System;
using System.Xml;

namespace MivoDor.XML
{
	/// <summary>
	/// Reads the XML text a data object was written to back into a data object.
	/// </summary>
	public class XMLParser
	{
		private string text;

		private UnityEngine.Object[] assets;

		/// <summary>
		/// Creates a parser for the XML text.
		/// </summary>
		public XMLParser(string text) : this(text, null)
		{
		}

		/// <summary>
		/// Creates a parser for the XML text and the assets it references by index.
		/// </summary>
		public XMLParser(string text, UnityEngine.Object[] assets)
		{
			this.text = text;
			this.assets = assets;
		}

		/// <summary>
		/// Parses the text; empty or unreadable text gives an empty data object.
		/// </summary>
		public DataObject Parse()
		{
			DataObject data = new DataObject();
			if(!string.IsNullOrEmpty(this.text))
			{
				XmlDocument document = new XmlDocument();
				document.PreserveWhitespace = true;
				try
				{
					document.LoadXml(this.text);
				}
				catch(XmlException)
				{
					return data;
				}
				this.ReadEntries(document.DocumentElement, data);
			}
			return data;
		}

		private void ReadEntries(XmlElement element, DataObject data)
		{
			foreach(XmlNode node in element.ChildNodes)
			{
				XmlElement child = node as XmlElement;
				if(child != null)
				{
					data.Set(child.GetAttribute("n"), this.ReadValue(child));
				}
			}
		}

		private object ReadValue(XmlElement element)
		{
			string tag = element.GetAttribute("t");
			if(tag == "null")
			{
				return null;
			}
			if(tag == "o")
			{
				DataObject data = new DataObject();
				this.ReadEntries(element, data);
				return data;
			}
			if(tag == "a")
			{
				Type elementType = DataSerializer.GetTagType(element.GetAttribute("e"));
				int count = 0;
				foreach(XmlNode node in element.ChildNodes)
				{
					if(node is XmlElement)
					{
						count++;
					}
				}
				Array array = Array.CreateInstance(elementType, count);
				int index = 0;
				foreach(XmlNode node in element.ChildNodes)
				{
					if(node is XmlElement)
					{
						array.SetValue(this.ReadValue((XmlElement)node), index++);
					}
				}
				return array;
			}
			if(tag == "asset")
			{
				int index = int.Parse(element.InnerText);
				return this.assets != null && index >= 0 && index < this.assets.Length ? this.assets[index] : null;
			}
			return DataSerializer.FromText(tag, element.InnerText);
		}
	}
}
