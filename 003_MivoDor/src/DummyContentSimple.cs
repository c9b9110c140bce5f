using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Dummy content simple.
	/// </summary>
	public class DummyContentSimple : IContentSimple
	{
		/// <summary>
		/// The item icon.
		/// </summary>
		public Texture icon = null;
		/// <summary>
		/// The item name.
		/// </summary>
		public string name = "";
		/// <summary>
		/// The short item name.
		/// </summary>
		public string shortName = "";
		/// <summary>
		/// The item description.
		/// </summary>
		public string description = "";
		/// <summary>
		/// The icon text code.
		/// </summary>
		public string iconTextCode = "";
	
		/// <summary>
		/// Initializes a new instance of the DummyContentSimple class.
		/// </summary>
		public DummyContentSimple ()
		{
			
		}
		
		/// <summary>
		/// Initializes a new instance of the DummyContentSimple class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="shortName">Short name.</param>
		/// <param name="description">The description.</param>
		/// <param name="iconTextCode">The icon text code.</param>
		/// <param name="icon">The icon.</param>
		public DummyContentSimple (string name, string shortName, string description, string iconTextCode, Texture icon)
		{
			this.name = name;
			this.shortName = shortName;
			this.description = description;
			this.iconTextCode = iconTextCode;
			this.icon = icon;
		}

		/// <summary>
		/// Initializes a new instance of the DummyContentSimple class.
		/// </summary>
		/// <param name="content">The text image description content.</param>
		public DummyContentSimple (TextImageDescriptionContent content)
		{
			this.name = content.name;
			// The full name doubles as the short name, and iconTextCode stays empty with this
			// constructor.
			this.shortName = content.name;
			this.description = content.description;
			this.icon = content.icon;
		}

		public void Replace (string oldText, string newText)
		{
			// String.Replace throws if oldText is null or empty, and a null field throws here as
			// well. iconTextCode is never replaced.
			this.name = this.name.Replace(oldText, newText);
			this.shortName = this.shortName.Replace(oldText, newText);
			this.description = this.description.Replace(oldText, newText);
		}

		#region IContentSimple
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName ()
		{
			return this.name;
		}
		
		/// <summary>
		/// Gets the short name
		/// </summary>
		/// <returns>The short name.</returns>
		public string GetShortName ()
		{
			return this.shortName;
		}
		
		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <returns>The description.</returns>
		public string GetDescription ()
		{
			return this.description;
		}
		
		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		/// <returns>The icon text code.</returns>
		public string GetIconTextCode ()
		{
			return this.iconTextCode;
		}
		
		/// <summary>
		/// Gets the icon.
		/// </summary>
		/// <returns>The icon.</returns>
		public Texture GetIcon ()
		{
			return this.icon;
		}
		
		/// <summary>
		/// Gets the GUI content.
		/// </summary>
		public GUIContent GetContent ()
		{
			// Uses the full name, not the short name, next to the icon.
			return new GUIContent(this.name, this.icon);
		}
		
		/// <summary>
		/// Gets the unique Database ID.
		/// </summary>
		public int ID
		{
			get 
			{
				// Always -1 for every instance, so two of these can't be told apart by ID.
				return -1;
			}
		}
		#endregion
	}
}
