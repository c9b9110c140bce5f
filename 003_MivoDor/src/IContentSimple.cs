using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A content with name, description and icon, displayed in GUI boxes.
	/// </summary>
	public interface IContentSimple
	{
		/// <summary>
		/// The ID of the content.
		/// </summary>
		int ID
		{
			get;
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		string GetName();

		/// <summary>
		/// Gets the short name.
		/// </summary>
		string GetShortName();

		/// <summary>
		/// Gets the description.
		/// </summary>
		string GetDescription();

		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		string GetIconTextCode();

		/// <summary>
		/// Gets the icon.
		/// </summary>
		Texture GetIcon();

		/// <summary>
		/// Gets the name and icon as GUI content.
		/// </summary>
		GUIContent GetContent();
	}
}
