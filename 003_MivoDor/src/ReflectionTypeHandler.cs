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
		/// marked as not serialized, in the order their check groups are drawn (see SortByCheckGroups).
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
				this.SortByCheckGroups(list);
				result = list.ToArray();
				this.fields.Add(type, result);
			}
			return result;
		}

		/// <summary>
		/// Orders the fields in declaration order, but so that the check groups of the editor
		/// layout can be drawn: a field whose check group tests a field declared after it and is
		/// still open there follows that field (a group can't hide the field it tests), a group that
		/// ends before the field it tests follows that field with all its fields, and a group
		/// end that finds no open group goes before the first group that tests the open group's
		/// field for another value (as such a group can't be inside the open one); without such an
		/// end, the field that ends the open group goes there.
		/// </summary>
		private void SortByCheckGroups(List<FieldInfo> list)
		{
			List<FieldInfo> moved = new List<FieldInfo>();
			for(int i = 0; i < list.Count; i++)
			{
				ORKEditorLayoutAttribute layout = this.GetLayout(list[i]);
				int tested = -1;
				for(int j = 0; layout != null && layout.beginCheckGroup && j < layout.checkField.Length; j++)
				{
					tested = Math.Max(tested, list.FindIndex(f => f.Name == layout.checkField[j].Split('.')[0]));
				}
				int end = i;
				for(int open = 0; end < tested; end++)
				{
					layout = this.GetLayout(list[end]);
					if(layout != null && (open += (layout.beginCheckGroup || layout.beginCheckGroupCallback ? 1 : 0) -
						(layout.endCheckGroup ? layout.endGroups : 0)) <= 0)
					{
						break;
					}
				}
				if((end < tested || (end > i && end == tested)) && !moved.Contains(list[i]))
				{
					List<FieldInfo> group = list.GetRange(i, end < tested ? end - i + 1 : 1);
					moved.AddRange(group);
					list.InsertRange(tested + 1, group);
					list.RemoveRange(i, group.Count);
					i--;
				}
			}

			List<ORKEditorLayoutAttribute> groups = new List<ORKEditorLayoutAttribute>();
			int unbegun = -1;
			for(int i = 0; i < list.Count; i++)
			{
				ORKEditorLayoutAttribute layout = this.GetLayout(list[i]);
				ORKEditorLayoutAttribute group = groups.Count > 0 ? groups[groups.Count - 1] : null;
				if(layout == null)
				{
					continue;
				}
				else if(layout.beginCheckGroup && group != null && group.beginCheckGroup &&
					layout.checkField.Length == 1 && group.checkField.Length == 1 &&
					layout.checkField[0] == group.checkField[0] && !object.Equals(layout.fieldValue[0], group.fieldValue[0]) &&
					(unbegun >= 0 || (unbegun = this.FindGroupEnd(list, i, moved)) >= 0))
				{
					FieldInfo field = list[unbegun];
					list.RemoveAt(unbegun);
					list.Insert(unbegun < i ? i - 1 : i, field);
					moved.Add(field);
					groups.Clear();
					unbegun = -1;
					i = -1;
					continue;
				}
				if(layout.beginCheckGroup || layout.beginCheckGroupCallback)
				{
					groups.Add(layout);
				}
				else if(layout.endCheckGroup && groups.Count == 0 && unbegun < 0 && !moved.Contains(list[i]))
				{
					unbegun = i;
				}
				for(int j = 0; layout.endCheckGroup && j < layout.endGroups && groups.Count > 0; j++)
				{
					groups.RemoveAt(groups.Count - 1);
				}
			}
		}

		/// <summary>
		/// Returns the index of the field from the index on that ends the group open before it, or -1
		/// if none or a moved field does.
		/// </summary>
		private int FindGroupEnd(List<FieldInfo> list, int index, List<FieldInfo> moved)
		{
			for(int open = 0; index < list.Count; index++)
			{
				ORKEditorLayoutAttribute layout = this.GetLayout(list[index]);
				if(layout != null && (open += (layout.beginCheckGroup || layout.beginCheckGroupCallback ? 1 : 0) -
					(layout.endCheckGroup ? layout.endGroups : 0)) < 0)
				{
					return moved.Contains(list[index]) ? -1 : index;
				}
			}
			return -1;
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
		/// Gets the value of the instance's public field or property, or of a field or property of
		/// its field's value (e.g. "foundObject.changeType", "gameEvent.HasAsset"); false if there is
		/// no such member.
		/// </summary>
		public static bool GetFieldValue(out object value, object instance, string fieldName)
		{
			value = null;
			int index = fieldName.IndexOf('.');
			if(instance != null)
			{
				string name = index < 0 ? fieldName : fieldName.Substring(0, index);
				FieldInfo field = instance.GetType().GetField(name);
				PropertyInfo property = field == null ? instance.GetType().GetProperty(name) : null;
				if(field != null || property != null)
				{
					value = field != null ? field.GetValue(instance) : property.GetValue(instance, null);
					return index < 0 || GetFieldValue(out value, value, fieldName.Substring(index + 1));
				}
			}
			return false;
		}
	}
}
