using System;
using System.Reflection;

namespace MivoDor
{
	/// <summary>
	/// Base of all data classes: the public fields are written to and read from a data object.
	/// Sub data created while reading uses the constructor arguments of the field's layout attribute.
	/// </summary>
	public abstract class BaseData : IBaseData
	{
		/// <summary>
		/// Returns the data of the public fields.
		/// </summary>
		public virtual DataObject GetData()
		{
			DataObject data = new DataObject();
			FieldInfo[] fields = ReflectionTypeHandler.Instance.GetFields(this.GetType());
			for(int i = 0; i < fields.Length; i++)
			{
				object value = DataSerializer.ToDataValue(fields[i].GetValue(this), fields[i].FieldType);
				if(value != null)
				{
					data.Set(fields[i].Name, value);
				}
			}
			return data;
		}

		/// <summary>
		/// Sets the public fields from the data; fields without data keep their values.
		/// </summary>
		public virtual void SetData(DataObject data)
		{
			if(data == null)
			{
				return;
			}
			FieldInfo[] fields = ReflectionTypeHandler.Instance.GetFields(this.GetType());
			for(int i = 0; i < fields.Length; i++)
			{
				object stored = data.GetValue(fields[i].Name);
				if(stored != null)
				{
					object value;
					if(DataSerializer.FromDataValue(stored, fields[i].FieldType, fields[i].GetValue(this),
						ReflectionTypeHandler.Instance.GetLayout(fields[i]), out value))
					{
						fields[i].SetValue(this, value);
					}
				}
			}
		}

		/// <summary>
		/// Sets up the field (called by the editor); data classes with fields that depend on
		/// other fields override this.
		/// </summary>
		public virtual void EditorAutoSetup(string fieldName)
		{
		}
	}
}
