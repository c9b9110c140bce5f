using System;
using System.Collections.Generic;
using System.Reflection;

namespace MivoDor.Editor
{
	/// <summary>
	/// The editor attributes of the data classes' fields, read once per class.
	/// </summary>
	public static class EditorAttributes
	{
		private static Dictionary<Type, Dictionary<string, AttributeHelper>> attributes =
			new Dictionary<Type, Dictionary<string, AttributeHelper>>();

		/// <summary>
		/// The attributes of all fields of the type, by field name.
		/// </summary>
		public static Dictionary<string, AttributeHelper> GetAttributes(Type type)
		{
			Dictionary<string, AttributeHelper> result;
			if(!attributes.TryGetValue(type, out result))
			{
				result = EditorAutomation.CreateAttributes(type);
				attributes.Add(type, result);
			}
			return result;
		}

		/// <summary>
		/// The attributes of the field of the type.
		/// </summary>
		public static AttributeHelper GetAttribute(FieldInfo fieldInfo, Type type)
		{
			AttributeHelper helper;
			if(GetAttributes(type).TryGetValue(fieldInfo.Name, out helper))
			{
				return helper;
			}
			return EditorAutomation.GetFieldAttributes(fieldInfo);
		}

		/// <summary>
		/// The name, help text and extra text of the type.
		/// </summary>
		public static string[] GetTypeHelpText(Type type)
		{
			return EditorAutomation.GetHelpTexts(type);
		}
	}
}
