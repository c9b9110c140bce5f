namespace MivoDor
{
	/// <summary>
	/// A language of the game.
	/// </summary>
	public class LanguageSetting : BaseLanguageData
	{
		[ORKEditorHelp("Initial Language", "This language is used when the game starts.\n" +
			"Only one language can be the initial language.", "")]
		[ORKEditorInfo(separator=true)]
		public bool initialLanguage = false;

		/// <summary>
		/// Creates a language.
		/// </summary>
		public LanguageSetting()
		{
		}

		/// <summary>
		/// Creates a language with a name in each language.
		/// </summary>
		public LanguageSetting(string name) : base(name)
		{
		}

		/// <summary>
		/// Creates a language with one name, for the first language of a project.
		/// </summary>
		public LanguageSetting(string name, bool initialLanguage)
		{
			this.languageInfo = new LanguageContent[] { new LanguageContent(name) };
			this.initialLanguage = initialLanguage;
		}
	}
}
