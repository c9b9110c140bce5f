using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A settings list entry with a name, short name, description and icon in each language.
	/// </summary>
	public abstract class BaseLanguageData : BaseIndexData, IContentSimple
	{
		[ORKEditorInfo("Content Information", "Set the name, short name, description and icon.", "",
			endFoldout = true, hide = true)]
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.Language)]
		public LanguageContent[] languageInfo = new LanguageContent[0];

		/// <summary>
		/// Creates the data without language content.
		/// </summary>
		public BaseLanguageData()
		{
		}

		/// <summary>
		/// Creates the data with the name in every language.
		/// </summary>
		public BaseLanguageData(string name)
		{
			this.languageInfo = new LanguageContent[ORK.Languages.Count];
			for(int i = 0; i < this.languageInfo.Length; i++)
			{
				this.languageInfo[i] = new LanguageContent(name);
			}
		}

		/// <summary>
		/// The content of the current language (the first one if the language has none).
		/// </summary>
		protected LanguageContent Content
		{
			get
			{
				int language = ORK.Game.Language;
				if(language >= 0 && language < this.languageInfo.Length)
				{
					return this.languageInfo[language];
				}
				return this.languageInfo.Length > 0 ? this.languageInfo[0] : new LanguageContent();
			}
		}

		/// <summary>
		/// Gets the name in the current language.
		/// </summary>
		public override string GetName()
		{
			return this.Content.GetName();
		}

		/// <summary>
		/// Gets the short name in the current language.
		/// </summary>
		public virtual string GetShortName()
		{
			return this.Content.GetShortName();
		}

		/// <summary>
		/// Gets the description in the current language.
		/// </summary>
		public virtual string GetDescription()
		{
			return this.Content.GetDescription();
		}

		/// <summary>
		/// Gets the icon in the current language.
		/// </summary>
		public virtual Texture GetIcon()
		{
			return this.Content.GetIcon();
		}

		/// <summary>
		/// Gets the content (name, icon, description) in the current language.
		/// </summary>
		public virtual GUIContent GetContent()
		{
			return this.Content.GetContent();
		}

		/// <summary>
		/// Gets the text code that shows the icon of this data; data without an icon text code
		/// gives an empty text.
		/// </summary>
		public virtual string GetIconTextCode()
		{
			return "";
		}
	}
}
