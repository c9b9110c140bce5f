using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The layout of a choice content: whether it shows the name, the icon or both, and which info.
	/// </summary>
	public class ContentLayout : BaseData
	{
		[ORKEditorHelp("Content Type", "Select what the choice displays:\n" +
			"- Text: Only the name.\n- Icon: Only the icon.\n- Both: The name and the icon.", "")]
		public ContentLayoutType type = ContentLayoutType.Both;

		[ORKEditorHelp("Info Type", "Select the info displayed with the choice:\n" +
			"- None: No info.\n- Info: The info of the content (e.g. the quantity of an item).\n" +
			"- Level Up Cost: The costs to level up the content.", "")]
		public ContentLayoutInfoType infoType = ContentLayoutInfoType.None;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ContentLayout"/> class.
		/// </summary>
		public ContentLayout()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ContentLayout"/> class.
		/// </summary>
		/// <param name="type">The content type.</param>
		public ContentLayout(ContentLayoutType type)
		{
			this.type = type;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ContentLayout"/> class.
		/// </summary>
		/// <param name="type">The content type.</param>
		/// <param name="infoType">The info type.</param>
		public ContentLayout(ContentLayoutType type, ContentLayoutInfoType infoType)
		{
			this.type = type;
			this.infoType = infoType;
		}

		/// <summary>
		/// Gets the GUI content of a name and icon as the layout shows it.
		/// </summary>
		/// <returns>The GUI content.</returns>
		/// <param name="name">The name.</param>
		/// <param name="icon">The icon.</param>
		public GUIContent GetContent(string name, Texture icon)
		{
			if(ContentLayoutType.Text == this.type)
			{
				return new GUIContent(name);
			}
			else if(ContentLayoutType.Icon == this.type)
			{
				return new GUIContent(icon);
			}
			return new GUIContent(name, icon);
		}

		/// <summary>
		/// Gets a choice of a content.
		/// </summary>
		/// <returns>The choice.</returns>
		/// <param name="content">The content.</param>
		public ChoiceContent GetChoiceContent(IContentSimple content)
		{
			ChoiceContent choice = new ChoiceContent(this.GetContent(content.GetName(), content.GetIcon()));
			choice.description = content.GetDescription();
			return choice;
		}

		/// <summary>
		/// Gets a choice of selected data: a content uses its name and icon, other data its text.
		/// </summary>
		/// <returns>The choice.</returns>
		/// <param name="data">The data.</param>
		public ChoiceContent GetChoiceContent(object data)
		{
			IContentSimple content = data as IContentSimple;
			if(content != null)
			{
				return this.GetChoiceContent(content);
			}
			return new ChoiceContent(this.GetContent(data != null ? data.ToString() : "", null));
		}

		/// <summary>
		/// Gets a choice of a content with the info for a combatant.
		/// </summary>
		/// <returns>The choice.</returns>
		/// <param name="content">The content.</param>
		/// <param name="user">The combatant.</param>
		public ChoiceContent GetChoiceContent(IContent content, Combatant user)
		{
			ChoiceContent choice = this.GetChoiceContent(content);
			choice.Info = this.GetInfo(content, user);
			return choice;
		}

		/// <summary>
		/// Gets a choice of a button.
		/// </summary>
		/// <returns>The choice.</returns>
		/// <param name="button">The button.</param>
		public ChoiceContent GetChoiceContent(ContentButton button)
		{
			return this.GetChoiceContent(button.button);
		}

		/// <summary>
		/// Gets a choice of a button of each language.
		/// </summary>
		/// <returns>The choice.</returns>
		/// <param name="button">The button of each language.</param>
		public ChoiceContent GetChoiceContent(TextImageDescriptionContent[] button)
		{
			TextImageDescriptionContent current = button[ORK.Game.Language];
			ChoiceContent choice = new ChoiceContent(this.GetContent(current.name, current.icon));
			choice.description = current.description;
			return choice;
		}

		/// <summary>
		/// Gets the info of a content for a combatant, as the info type selects.
		/// </summary>
		/// <returns>The info.</returns>
		/// <param name="content">The content.</param>
		/// <param name="user">The combatant.</param>
		public string GetInfo(IContent content, Combatant user)
		{
			if(ContentLayoutInfoType.Info == this.infoType)
			{
				return content.GetInfo(user);
			}
			else if(ContentLayoutInfoType.LevelUpCost == this.infoType && content is ILevelUpCostText)
			{
				return ((ILevelUpCostText)content).GetLevelUpCostString(user);
			}
			return "";
		}

		/// <summary>
		/// Gets the info of a content offered for a price.
		/// </summary>
		/// <returns>The info.</returns>
		/// <param name="content">The content.</param>
		/// <param name="price">The price text.</param>
		/// <param name="user">The combatant.</param>
		public string GetInfoContent(IContent content, string price, Combatant user)
		{
			if(ContentLayoutInfoType.None == this.infoType)
			{
				return "";
			}
			// a shop item's info is its price
			string info = content is ShopWrapperShortcut ? "" : this.GetInfo(content, user);
			return info.Length > 0 ? info + " " + price : price;
		}
	}
}
