using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Turns field values into data object values and back, and writes data objects as XML text.
	/// </summary>
	public static class DataSerializer
	{
		/// <summary>
		/// The key holding the type name of data that isn't of the field's own type.
		/// </summary>
		public const string TYPE = "_type";

		#region Field values

		/// <summary>
		/// Returns the data object value of a field value, or null if the value isn't stored
		/// (null, or a type the data can't hold).
		/// </summary>
		/// <param name="value">The field value.</param>
		/// <param name="fieldType">The declared type of the field (or array element).</param>
		public static object ToDataValue(object value, Type fieldType)
		{
			if(value == null)
			{
				return null;
			}
			if(value is IBaseData)
			{
				DataObject data = ((IBaseData)value).GetData();
				if(data != null && value.GetType() != fieldType && !data.Contains<string>(TYPE))
				{
					data.Set(TYPE, value.GetType().FullName);
				}
				return data;
			}
			if(value is LayerMask)
			{
				return ((LayerMask)value).value;
			}
			if(value is Array && !(value is byte[]))
			{
				Array array = (Array)value;
				Type elementType = value.GetType().GetElementType();
				if(typeof(IBaseData).IsAssignableFrom(elementType))
				{
					DataObject[] result = new DataObject[array.Length];
					for(int i = 0; i < result.Length; i++)
					{
						result[i] = (DataObject)ToDataValue(array.GetValue(i), elementType);
					}
					return result;
				}
				return IsValueType(elementType) ? value : null;
			}
			if(value is IList && value.GetType().IsGenericType)
			{
				IList list = (IList)value;
				Type elementType = value.GetType().GetGenericArguments()[0];
				Array array = Array.CreateInstance(elementType, list.Count);
				list.CopyTo(array, 0);
				return ToDataValue(array, array.GetType());
			}
			return IsValueType(value.GetType()) ? value : null;
		}

		/// <summary>
		/// Converts a data object value to the field type; sub data is read into the current value
		/// (or a new instance of the stored type).
		/// </summary>
		/// <param name="value">The data object value.</param>
		/// <param name="fieldType">The field type.</param>
		/// <param name="current">The current field value.</param>
		/// <param name="layout">The field's layout attribute (constructor arguments of new instances), or null.</param>
		/// <param name="result">The field value.</param>
		public static bool FromDataValue(object value, Type fieldType, object current,
			ORKEditorLayoutAttribute layout, out object result)
		{
			result = null;
			if(value == null)
			{
				return false;
			}
			if(typeof(IBaseData).IsAssignableFrom(fieldType))
			{
				DataObject data = value as DataObject;
				if(data == null)
				{
					return false;
				}
				object instance = current;
				Type type = GetStoredType(data, fieldType);
				if(instance == null || (type != null && instance.GetType() != type))
				{
					instance = CreateInstance(type != null ? type : fieldType, layout);
				}
				if(instance == null)
				{
					return false;
				}
				((IBaseData)instance).SetData(data);
				result = instance;
				return true;
			}
			if(fieldType == typeof(LayerMask))
			{
				if(value is int)
				{
					result = (LayerMask)(int)value;
					return true;
				}
				return false;
			}
			if(fieldType.IsArray && typeof(IBaseData).IsAssignableFrom(fieldType.GetElementType()))
			{
				DataObject[] data = value as DataObject[];
				if(data == null)
				{
					return false;
				}
				Type elementType = fieldType.GetElementType();
				Array old = current as Array;
				Array array = Array.CreateInstance(elementType, data.Length);
				for(int i = 0; i < data.Length; i++)
				{
					object element;
					if(FromDataValue(data[i], elementType,
						old != null && i < old.Length ? old.GetValue(i) : null, layout, out element))
					{
						array.SetValue(element, i);
					}
				}
				result = array;
				return true;
			}
			if(fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type arrayType = fieldType.GetGenericArguments()[0].MakeArrayType();
				object array;
				if(FromDataValue(value, arrayType, null, layout, out array))
				{
					result = Activator.CreateInstance(fieldType, array);
					return true;
				}
				return false;
			}
			return DataObject.Convert(value, fieldType, out result);
		}

		/// <summary>
		/// Returns the type stored in the data (if it is the field type or derives from it), or null.
		/// </summary>
		public static Type GetStoredType(DataObject data, Type fieldType)
		{
			string typeName = "";
			if(data.Get(TYPE, ref typeName) && typeName != "")
			{
				Type type = ORK.Core.TypeHandler.GetType("MivoDor." + typeName, fieldType);
				if(type == null)
				{
					type = ORK.Core.TypeHandler.GetType(typeName, fieldType);
				}
				return type;
			}
			return null;
		}

		/// <summary>
		/// Creates an instance of the type (abstract types and interfaces give null), with the
		/// constructor arguments of the layout attribute if it has them.
		/// </summary>
		public static object CreateInstance(Type type, ORKEditorLayoutAttribute layout)
		{
			if(type.IsAbstract || type.IsInterface)
			{
				return null;
			}
			if(layout != null && layout.constTypes != null && layout.constValues != null)
			{
				return ReflectionTypeHandler.Instance.CreateInstance(type, layout.constTypes, layout.constValues);
			}
			return ReflectionTypeHandler.Instance.CreateInstance(type);
		}

		/// <summary>
		/// True if values of the type are stored as they are.
		/// </summary>
		public static bool IsValueType(Type type)
		{
			return type.IsPrimitive || type.IsEnum || type == typeof(string) ||
				type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) ||
				type == typeof(Quaternion) || type == typeof(Color) || type == typeof(Rect) ||
				type == typeof(DataObject) || type == typeof(byte[]) ||
				typeof(UnityEngine.Object).IsAssignableFrom(type);
		}

		#endregion

		#region XML

		/// <summary>
		/// Writes the data object as XML text; assets are added to the list and written by index.
		/// </summary>
		public static string ToXML(DataObject data, string name, List<UnityEngine.Object> assets)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("<data name=\"").Append(Escape(name)).Append("\">");
			WriteEntries(builder, data, assets);
			builder.Append("</data>");
			return builder.ToString();
		}

		private static void WriteEntries(StringBuilder builder, DataObject data, List<UnityEngine.Object> assets)
		{
			foreach(string key in data.Keys)
			{
				object value = data.GetValue(key);
				if(value != null && (IsValueType(value.GetType()) || value is Array))
				{
					WriteValue(builder, key, value, assets);
				}
			}
		}

		private static void WriteValue(StringBuilder builder, string key, object value, List<UnityEngine.Object> assets)
		{
			builder.Append("<v");
			if(key != null)
			{
				builder.Append(" n=\"").Append(Escape(key)).Append("\"");
			}
			if(value == null)
			{
				builder.Append(" t=\"null\"/>");
				return;
			}
			string tag = GetTag(value.GetType());
			builder.Append(" t=\"").Append(tag).Append("\"");
			if(tag == "a")
			{
				builder.Append(" e=\"").Append(GetTag(value.GetType().GetElementType())).Append("\">");
				foreach(object element in (Array)value)
				{
					WriteValue(builder, null, element, assets);
				}
			}
			else if(tag == "o")
			{
				builder.Append(">");
				WriteEntries(builder, (DataObject)value, assets);
			}
			else if(tag == "asset")
			{
				int index = assets.IndexOf((UnityEngine.Object)value);
				if(index < 0)
				{
					index = assets.Count;
					assets.Add((UnityEngine.Object)value);
				}
				builder.Append(">").Append(index);
			}
			else
			{
				builder.Append(">").Append(Escape(ToText(value)));
			}
			builder.Append("</v>");
		}

		/// <summary>
		/// Returns the XML type tag of a type.
		/// </summary>
		public static string GetTag(Type type)
		{
			if(type == typeof(DataObject))
			{
				return "o";
			}
			if(type == typeof(byte[]))
			{
				return "bytes";
			}
			if(type.IsArray)
			{
				return "a";
			}
			if(typeof(UnityEngine.Object).IsAssignableFrom(type))
			{
				return "asset";
			}
			if(type.IsEnum)
			{
				return "String";
			}
			if(type.IsPrimitive || type == typeof(string))
			{
				return Type.GetTypeCode(type).ToString();
			}
			return type.Name;
		}

		/// <summary>
		/// Returns the type of an XML type tag.
		/// </summary>
		public static Type GetTagType(string tag)
		{
			if(tag == "o")
			{
				return typeof(DataObject);
			}
			if(tag == "bytes")
			{
				return typeof(byte[]);
			}
			if(tag == "a" || tag == "null")
			{
				return typeof(object);
			}
			if(tag == "asset")
			{
				return typeof(UnityEngine.Object);
			}
			if(tag == "Vector2")
			{
				return typeof(Vector2);
			}
			if(tag == "Vector3")
			{
				return typeof(Vector3);
			}
			if(tag == "Vector4")
			{
				return typeof(Vector4);
			}
			if(tag == "Quaternion")
			{
				return typeof(Quaternion);
			}
			if(tag == "Color")
			{
				return typeof(Color);
			}
			if(tag == "Rect")
			{
				return typeof(Rect);
			}
			return Type.GetType("System." + tag);
		}

		private static string ToText(object value)
		{
			if(value is float)
			{
				return ((float)value).ToString("R", CultureInfo.InvariantCulture);
			}
			if(value is double)
			{
				return ((double)value).ToString("R", CultureInfo.InvariantCulture);
			}
			if(value is byte[])
			{
				return Convert.ToBase64String((byte[])value);
			}
			if(value is Vector2)
			{
				Vector2 v = (Vector2)value;
				return Join(v.x, v.y);
			}
			if(value is Vector3)
			{
				Vector3 v = (Vector3)value;
				return Join(v.x, v.y, v.z);
			}
			if(value is Vector4)
			{
				Vector4 v = (Vector4)value;
				return Join(v.x, v.y, v.z, v.w);
			}
			if(value is Quaternion)
			{
				Quaternion v = (Quaternion)value;
				return Join(v.x, v.y, v.z, v.w);
			}
			if(value is Color)
			{
				Color v = (Color)value;
				return Join(v.r, v.g, v.b, v.a);
			}
			if(value is Rect)
			{
				Rect v = (Rect)value;
				return Join(v.x, v.y, v.width, v.height);
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		private static string Join(params float[] values)
		{
			string[] text = new string[values.Length];
			for(int i = 0; i < values.Length; i++)
			{
				text[i] = values[i].ToString("R", CultureInfo.InvariantCulture);
			}
			return string.Join(";", text);
		}

		/// <summary>
		/// Reads a value written by the XML writer from its type tag and text.
		/// </summary>
		public static object FromText(string tag, string text)
		{
			if(tag == "bytes")
			{
				return Convert.FromBase64String(text);
			}
			if(tag == "Vector2" || tag == "Vector3" || tag == "Vector4" ||
				tag == "Quaternion" || tag == "Color" || tag == "Rect")
			{
				string[] parts = text.Split(';');
				float[] f = new float[parts.Length];
				for(int i = 0; i < f.Length; i++)
				{
					f[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
				}
				if(tag == "Vector2")
				{
					return new Vector2(f[0], f[1]);
				}
				if(tag == "Vector3")
				{
					return new Vector3(f[0], f[1], f[2]);
				}
				if(tag == "Vector4")
				{
					return new Vector4(f[0], f[1], f[2], f[3]);
				}
				if(tag == "Quaternion")
				{
					return new Quaternion(f[0], f[1], f[2], f[3]);
				}
				if(tag == "Color")
				{
					return new Color(f[0], f[1], f[2], f[3]);
				}
				return new Rect(f[0], f[1], f[2], f[3]);
			}
			return Convert.ChangeType(text, GetTagType(tag), CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Escapes the text for XML (carriage returns included, so they survive reading).
		/// </summary>
		public static string Escape(string text)
		{
			StringBuilder builder = new StringBuilder(text.Length);
			for(int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if(c == '&')
				{
					builder.Append("&amp;");
				}
				else if(c == '<')
				{
					builder.Append("&lt;");
				}
				else if(c == '>')
				{
					builder.Append("&gt;");
				}
				else if(c == '"')
				{
					builder.Append("&quot;");
				}
				else if(c == '\r')
				{
					builder.Append("&#xD;");
				}
				else
				{
					builder.Append(c);
				}
			}
			return builder.ToString();
		}

		#endregion

		#region Game variables

		/// <summary>
		/// Adds the game variable keys used in the data (its variable fields and those of its sub
		/// data) to the list, each once.
		/// </summary>
		public static void GetGameVariables(IBaseData data, ref List<string> list)
		{
			if(data == null)
			{
				return;
			}
			FieldInfo[] fields = ReflectionTypeHandler.Instance.GetFields(data.GetType());
			for(int i = 0; i < fields.Length; i++)
			{
				object value = fields[i].GetValue(data);
				if(value is IBaseData)
				{
					GetGameVariables((IBaseData)value, ref list);
				}
				else if(value is IBaseData[])
				{
					IBaseData[] array = (IBaseData[])value;
					for(int j = 0; j < array.Length; j++)
					{
						GetGameVariables(array[j], ref list);
					}
				}
				else if(value is string || value is string[])
				{
					object[] info = fields[i].GetCustomAttributes(typeof(ORKEditorInfoAttribute), true);
					if(info.Length > 0 && ((ORKEditorInfoAttribute)info[0]).isVariableField)
					{
						string[] keys = value is string ? new string[] {(string)value} : (string[])value;
						for(int j = 0; j < keys.Length; j++)
						{
							if(!string.IsNullOrEmpty(keys[j]) && !list.Contains(keys[j]))
							{
								list.Add(keys[j]);
							}
						}
					}
				}
			}
		}

		#endregion
	}
}
