using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// The layout of a choice content with a title, e.g. the slot a content is placed in.
	/// </summary>
	public class TitleContentLayout : ContentLayout
	{
		[ORKEditorHelp("Title Type", "Select what the title displays:\n" +
			"- Text: Only the name.\n- Icon: Only the icon.\n- Both: The name and the icon.", "")]
		public ContentLayoutType titleType = ContentLayoutType.Both;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.TitleContentLayout"/> class.
		/// </summary>
		public TitleContentLayout()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.TitleContentLayout"/> class.
		/// </summary>
		/// <param name="type">The content type.</param>
		/// <param name="titleType">The title type.</param>
		/// <param name="infoType">The info type.</param>
		public TitleContentLayout(ContentLayoutType type, ContentLayoutType titleType, ContentLayoutInfoType infoType) :
			base(type, infoType)
		{
			this.titleType = titleType;
		}

		/// <summary>
		/// Gets the title of a name and icon.
		/// </summary>
		/// <returns>The title.</returns>
		/// <param name="name">The name.</param>
		/// <param name="icon">The icon.</param>
		public GUIContent GetTitleContent(string name, Texture icon)
		{
			if(ContentLayoutType.Text == this.titleType)
			{
				return new GUIContent(name);
			}
			else if(ContentLayoutType.Icon == this.titleType)
			{
				return new GUIContent(icon);
			}
			return new GUIContent(name, icon);
		}

		/// <summary>
		/// Gets the title of a content.
		/// </summary>
		/// <returns>The title.</returns>
		/// <param name="content">The content.</param>
		public GUIContent GetTitleContent(IContentSimple content)
		{
			return this.GetTitleContent(content.GetName(), content.GetIcon());
		}
	}
}
