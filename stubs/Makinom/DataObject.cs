// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

namespace Makinom
{
	/// <summary>
	/// A named tree of values (string, bool, int, float, Vector3 and sub data objects) that is
	/// written to XML text and parsed back.
	/// </summary>
	public class DataObject
	{
		private Dictionary<string, object> data = new Dictionary<string, object>();

		/// <summary>
		/// The keys in the order they were set.
		/// </summary>
		internal IEnumerable<string> Keys
		{
			get { return this.data.Keys; }
		}

		/// <summary>
		/// Sets the value of the key.
		/// </summary>
		public void Set<T>(string key, T value)
		{
			this.data[key] = value;
		}

		/// <summary>
		/// Gets the value of the key into the value; returns false (leaving the value) if the key
		/// holds no value of the type.
		/// </summary>
		public bool Get<T>(string key, ref T value)
		{
			object stored;
			if(this.data.TryGetValue(key, out stored) && stored is T)
			{
				value = (T)stored;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the sub data object of the key, or null.
		/// </summary>
		internal DataObject GetFile(string key)
		{
			DataObject file = null;
			this.Get<DataObject>(key, ref file);
			return file;
		}

		/// <summary>
		/// Writes the data to a data file under the name (encoded if set).
		/// </summary>
		public DataFile GetDataFile(string name, bool encrypt)
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement("data");
			root.SetAttribute("n", name);
			document.AppendChild(root);
			this.Write(document, root);
			return new DataFile(document.OuterXml, encrypt);
		}

		private void Write(XmlDocument document, XmlElement parent)
		{
			foreach(KeyValuePair<string, object> pair in this.data)
			{
				XmlElement element = document.CreateElement("v");
				element.SetAttribute("n", pair.Key);
				if(pair.Value is DataObject)
				{
					element.SetAttribute("t", "o");
					((DataObject)pair.Value).Write(document, element);
				}
				else if(pair.Value is Vector3)
				{
					Vector3 v = (Vector3)pair.Value;
					element.SetAttribute("t", "v");
					element.InnerText = v.x.ToString("R", CultureInfo.InvariantCulture) + " " +
						v.y.ToString("R", CultureInfo.InvariantCulture) + " " +
						v.z.ToString("R", CultureInfo.InvariantCulture);
				}
				else if(pair.Value is string || pair.Value is bool || pair.Value is int || pair.Value is float)
				{
					element.SetAttribute("t", pair.Value is string ? "s" : pair.Value is bool ? "b" : pair.Value is int ? "i" : "f");
					element.InnerText = pair.Value is float ?
						((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) :
						System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				}
				else
				{
					continue;
				}
				parent.AppendChild(element);
			}
		}
	}
}
