using System;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Settings holding a list of entries of a data class.
	/// </summary>
	public abstract class BaseLanguageSettings<T> : BaseLanguageSettings where T : BaseIndexData, new()
	{
		/// <summary>
		/// The entries.
		/// </summary>
		[ORKEditorInfo(hide = true)]
		public T[] data = new T[0];

		/// <summary>
		/// Creates the settings without entries.
		/// </summary>
		public BaseLanguageSettings()
		{
		}

		/// <summary>
		/// The number of entries.
		/// </summary>
		public override int Count
		{
			get { return this.data.Length; }
		}

		/// <summary>
		/// Returns the entry at the index; an index out of range gives the first entry (null if
		/// there are none).
		/// </summary>
		public T Get(int index)
		{
			if(index >= 0 && index < this.data.Length)
			{
				return this.data[index];
			}
			return this.data.Length > 0 ? this.data[0] : null;
		}

		/// <summary>
		/// Sets each entry's real ID to its index.
		/// </summary>
		public override void SetRealIDs()
		{
			this.SetRealIDs(this.data);
		}

		#region Names

		/// <summary>
		/// Returns the name of the entry at the index.
		/// </summary>
		public override string GetName(int index)
		{
			if(index >= 0 && index < this.data.Length)
			{
				return this.data[index].GetName();
			}
			return typeof(T).Name + "(" + index + ") not found";
		}

		/// <summary>
		/// Returns the names of all entries, optionally with their index in front.
		/// </summary>
		public override string[] GetNames(bool addIndex)
		{
			string[] names = new string[this.data.Length];
			for(int i = 0; i < names.Length; i++)
			{
				names[i] = addIndex ? i + ": " + this.data[i].GetName() : this.data[i].GetName();
			}
			return names;
		}

		/// <summary>
		/// Returns the names of all entries with the name of their type in front ("type/name"),
		/// optionally with their index before the name.
		/// </summary>
		/// <param name="addIndex">If set to <c>true</c> the index is added.</param>
		/// <param name="typeName">Gets the type name of an entry.</param>
		protected string[] GetTypedNames(bool addIndex, Func<T, string> typeName)
		{
			string[] list = new string[this.data.Length];
			for(int i = 0; i < list.Length; i++)
			{
				list[i] = typeName(this.data[i]) + "/" + (addIndex ? i + ": " : "") + this.GetName(i);
			}
			return list;
		}

		/// <summary>
		/// Returns the short name of the entry at the index (its name if it has no language content).
		/// </summary>
		public override string GetShortName(int index)
		{
			BaseLanguageData entry = this.GetLanguageData(index);
			return entry != null ? entry.GetShortName() : this.GetName(index);
		}

		/// <summary>
		/// Returns the description of the entry at the index (empty if it has no language content).
		/// </summary>
		public override string GetDescription(int index)
		{
			BaseLanguageData entry = this.GetLanguageData(index);
			return entry != null ? entry.GetDescription() : "";
		}

		/// <summary>
		/// Returns the icon of the entry at the index (null if it has no language content).
		/// </summary>
		public override Texture GetIcon(int index)
		{
			BaseLanguageData entry = this.GetLanguageData(index);
			return entry != null ? entry.GetIcon() : null;
		}

		/// <summary>
		/// Returns the content of the entry at the index (its name if it has no language content).
		/// </summary>
		public override GUIContent GetContent(int index)
		{
			BaseLanguageData entry = this.GetLanguageData(index);
			return entry != null ? entry.GetContent() : new GUIContent(this.GetName(index));
		}

		/// <summary>
		/// Returns the type content of the entry at the index, or null if it has no type.
		/// </summary>
		public override IContentSimple GetTypeContentInformation(int index)
		{
			IContent content = (index >= 0 && index < this.data.Length ? this.data[index] : null) as IContent;
			return content != null ? content.GetTypeContent() : null;
		}

		private BaseLanguageData GetLanguageData(int index)
		{
			return (index >= 0 && index < this.data.Length ? this.data[index] : null) as BaseLanguageData;
		}

		#endregion

		#region Editor

		/// <summary>
		/// Adds a new entry named "New" and returns its index.
		/// </summary>
		public override int Add()
		{
			return this.AddEntry(ref this.data, (T)ReflectionTypeHandler.Instance.CreateInstance(typeof(T),
				new Type[] {typeof(string)}, new object[] {"New"}));
		}

		/// <summary>
		/// Adds a copy of the entry at the index and returns the copy's index.
		/// </summary>
		public override int Copy(int index)
		{
			return this.CopyEntry(ref this.data, index);
		}

		/// <summary>
		/// Removes the entry at the index.
		/// </summary>
		public override void Remove(int index)
		{
			this.RemoveEntry(ref this.data, index);
		}

		/// <summary>
		/// Moves the entry at the index down or up by one.
		/// </summary>
		public override void Move(int index, bool down)
		{
			this.MoveEntry(ref this.data, index, down);
		}

		#endregion
	}
}
