using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A named tree of values: bool, int, float, string and other numbers, enums (kept by name),
	/// vectors, colors, rects, assets, sub data objects (files) and arrays of them.
	/// </summary>
	public class DataObject
	{
		private Dictionary<string, object> data = new Dictionary<string, object>();

		/// <summary>
		/// Creates an empty data object.
		/// </summary>
		public DataObject()
		{
		}

		/// <summary>
		/// The keys in the order they were set.
		/// </summary>
		public IEnumerable<string> Keys
		{
			get { return this.data.Keys; }
		}

		/// <summary>
		/// Returns the stored value of the key, or null.
		/// </summary>
		public object GetValue(string key)
		{
			object value = null;
			this.data.TryGetValue(key, out value);
			return value;
		}

		#region Set

		/// <summary>
		/// Sets the value of the key; enums (and enum arrays) are stored by name.
		/// </summary>
		public void Set<T>(string key, T value)
		{
			this.SetValue(key, value);
		}

		/// <summary>
		/// Sets the array of the key; enum arrays are stored by name.
		/// </summary>
		public void Set<T>(string key, T[] value)
		{
			this.SetValue(key, value);
		}

		private void SetValue(string key, object v)
		{
			if(v is Enum)
			{
				v = v.ToString();
			}
			else if(v is Array && v.GetType().GetElementType().IsEnum)
			{
				Array array = (Array)v;
				string[] names = new string[array.Length];
				for(int i = 0; i < names.Length; i++)
				{
					names[i] = array.GetValue(i).ToString();
				}
				v = names;
			}
			this.data[key] = v;
		}

		/// <summary>
		/// Sets the enum value of the key (stored by name).
		/// </summary>
		public void SetEnum<T>(string key, T value)
		{
			this.data[key] = value.ToString();
		}

		/// <summary>
		/// Sets all values of the dictionary.
		/// </summary>
		public void SetData<T>(Dictionary<string, T> values, Type type)
		{
			if(values != null)
			{
				foreach(KeyValuePair<string, T> pair in values)
				{
					this.Set(pair.Key, pair.Value);
				}
			}
		}

		#endregion

		#region Contains

		/// <summary>
		/// True if the key holds a value of the type (an enum type also accepts the stored name).
		/// </summary>
		public bool Contains<T>(string key)
		{
			object value = this.GetValue(key);
			if(value is T)
			{
				return true;
			}
			return value != null && typeof(T).IsEnum && (value is string || value is int);
		}

		/// <summary>
		/// True if the key holds an array whose elements are of the type.
		/// </summary>
		public bool ContainsArray<T>(string key)
		{
			object value = this.GetValue(key);
			if(value is T[])
			{
				return true;
			}
			return value is string[] && typeof(T).IsEnum;
		}

		#endregion

		#region Get

		/// <summary>
		/// Gets the value of the key into the value; returns false (leaving the value) if the key
		/// holds no value that converts to the type.
		/// </summary>
		public bool Get<T>(string key, ref T value)
		{
			object result;
			if(DataObject.Convert(this.GetValue(key), typeof(T), out result))
			{
				value = (T)result;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the array of the key; null and false if the key holds no such array.
		/// </summary>
		public bool Get<T>(string key, out T[] value)
		{
			value = null;
			return this.Get<T[]>(key, ref value);
		}

		/// <summary>
		/// Gets the enum value of the key.
		/// </summary>
		public bool GetEnum<T>(string key, ref T value)
		{
			return this.Get<T>(key, ref value);
		}

		/// <summary>
		/// Gets the sub data object (file) of the key, or null.
		/// </summary>
		public DataObject GetFile(string key)
		{
			return this.GetValue(key) as DataObject;
		}

		/// <summary>
		/// Gets the sub data object array of the key, or null.
		/// </summary>
		public DataObject[] GetFileArray(string key)
		{
			return this.GetValue(key) as DataObject[];
		}

		/// <summary>
		/// Gets all values of the type by key.
		/// </summary>
		public Dictionary<string, T> GetData<T>(Type type)
		{
			Dictionary<string, T> result = new Dictionary<string, T>();
			foreach(KeyValuePair<string, object> pair in this.data)
			{
				if(pair.Value is T)
				{
					result.Add(pair.Key, (T)pair.Value);
				}
			}
			return result;
		}

		/// <summary>
		/// Gets all arrays of the type by key.
		/// </summary>
		public Dictionary<string, T[]> GetArrayData<T>(Type type)
		{
			Dictionary<string, T[]> result = new Dictionary<string, T[]>();
			foreach(KeyValuePair<string, object> pair in this.data)
			{
				if(pair.Value is T[])
				{
					result.Add(pair.Key, (T[])pair.Value);
				}
			}
			return result;
		}

		/// <summary>
		/// Converts a stored value to the type: same type, enum from name or number, number to
		/// number, array element by element.
		/// </summary>
		public static bool Convert(object value, Type type, out object result)
		{
			result = null;
			if(value == null)
			{
				return false;
			}
			if(type.IsInstanceOfType(value))
			{
				result = value;
				return true;
			}
			if(type.IsEnum)
			{
				if(value is string)
				{
					try
					{
						result = Enum.Parse(type, (string)value);
						return true;
					}
					catch(ArgumentException)
					{
						return false;
					}
				}
				if(value is int)
				{
					result = Enum.ToObject(type, (int)value);
					return true;
				}
				return false;
			}
			if(type.IsArray && value is Array)
			{
				Array source = (Array)value;
				Type elementType = type.GetElementType();
				Array target = Array.CreateInstance(elementType, source.Length);
				for(int i = 0; i < source.Length; i++)
				{
					object element;
					if(DataObject.Convert(source.GetValue(i), elementType, out element))
					{
						target.SetValue(element, i);
					}
					else if(source.GetValue(i) != null)
					{
						return false;
					}
				}
				result = target;
				return true;
			}
			if(type.IsPrimitive && value is IConvertible && !(value is string))
			{
				result = System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
				return true;
			}
			return false;
		}

		#endregion

		#region Files

		/// <summary>
		/// Writes the data to a data file under the name (encrypted if set).
		/// </summary>
		public ORKDataFile GetDataFile(string name, bool encrypt)
		{
			List<UnityEngine.Object> assets = new List<UnityEngine.Object>();
			string xml = DataSerializer.ToXML(this, name, assets);
			return new ORKDataFile(name, xml, encrypt, assets.ToArray());
		}

		#endregion
	}
}
