using System;
using System.Collections.Generic;
using System.Reflection;

namespace MivoDor
{
	/// <summary>
	/// Reflection helpers: the data fields of types (cached), creating instances and reading
	/// field values by name.
	/// </summary>
	public class ReflectionTypeHandler
	{
		private static ReflectionTypeHandler instance;

		private Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

		private Dictionary<FieldInfo, ORKEditorLayoutAttribute> layouts = new Dictionary<FieldInfo, ORKEditorLayoutAttribute>();

		/// <summary>
		/// The instance.
		/// </summary>
		public static ReflectionTypeHandler Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new ReflectionTypeHandler();
				}
				return instance;
			}
		}

		/// <summary>
		/// Returns the data fields of the type: public instance fields that aren't read-only or
		/// marked as not serialized.
		/// </summary>
		public FieldInfo[] GetFields(Type type)
		{
			FieldInfo[] result;
			if(!this.fields.TryGetValue(type, out result))
			{
				List<FieldInfo> list = new List<FieldInfo>();
				FieldInfo[] all = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
				for(int i = 0; i < all.Length; i++)
				{
					if(!all[i].IsInitOnly && !all[i].IsNotSerialized)
					{
						list.Add(all[i]);
					}
				}
				result = list.ToArray();
				this.fields.Add(type, result);
			}
			return result;
		}

		/// <summary>
		/// Returns the layout attribute of the field, or null.
		/// </summary>
		public ORKEditorLayoutAttribute GetLayout(FieldInfo field)
		{
			ORKEditorLayoutAttribute layout;
			if(!this.layouts.TryGetValue(field, out layout))
			{
				layout = (ORKEditorLayoutAttribute)Attribute.GetCustomAttribute(field, typeof(ORKEditorLayoutAttribute), true);
				this.layouts.Add(field, layout);
			}
			return layout;
		}

		/// <summary>
		/// Creates an instance of the type (strings are created empty), or null if it can't be created.
		/// </summary>
		public object CreateInstance(Type type)
		{
			if(type == typeof(string))
			{
				return "";
			}
			try
			{
				return Activator.CreateInstance(type);
			}
			catch(MissingMethodException)
			{
				return null;
			}
		}

		/// <summary>
		/// Creates an instance of the type with the constructor of the parameter types.
		/// </summary>
		public object CreateInstance(Type type, Type[] constTypes, object[] constValues)
		{
			ConstructorInfo constructor = type.GetConstructor(constTypes);
			return constructor != null ? constructor.Invoke(constValues) : this.CreateInstance(type);
		}

		/// <summary>
		/// Creates an instance of the named type if it is the base type or derives from it, else null.
		/// </summary>
		public object CreateInstance(string typeName, Type baseType)
		{
			Type type = ORK.Core.TypeHandler.GetType(typeName, baseType);
			return type != null && !type.IsAbstract ? this.CreateInstance(type) : null;
		}

		/// <summary>
		/// Returns the name of a generic type without its argument count, e.g. "AssetSource" for
		/// AssetSource&lt;T&gt;.
		/// </summary>
		public static string GetGenericTypeName(Type type)
		{
			string name = type.Name;
			int index = name.IndexOf('`');
			return index >= 0 ? name.Substring(0, index) : name;
		}

		/// <summary>
		/// Gets the value of the instance's public field; false if there is no such field.
		/// </summary>
		public static bool GetFieldValue(out object value, object instance, string fieldName)
		{
			value = null;
			if(instance != null)
			{
				FieldInfo field = instance.GetType().GetField(fieldName);
				if(field != null)
				{
					value = field.GetValue(instance);
					return true;
				}
			}
			return false;
		}
	}
}
