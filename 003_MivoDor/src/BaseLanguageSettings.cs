using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Base of the settings that list entries with names, short names, descriptions and icons.
	/// </summary>
	public abstract class BaseLanguageSettings : BaseSettings
	{
		/// <summary>
		/// Returns the short name of the entry at the index.
		/// </summary>
		public abstract string GetShortName(int index);

		/// <summary>
		/// Returns the description of the entry at the index.
		/// </summary>
		public abstract string GetDescription(int index);

		/// <summary>
		/// Returns the icon of the entry at the index.
		/// </summary>
		public abstract Texture GetIcon(int index);

		/// <summary>
		/// Returns the content of the entry at the index.
		/// </summary>
		public abstract GUIContent GetContent(int index);

		/// <summary>
		/// Returns the type content of the entry at the index, or null if it has no type.
		/// </summary>
		public abstract IContentSimple GetTypeContentInformation(int index);
	}
}
