using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The languages of the game.
	/// </summary>
	public class LanguagesSettings : BaseLanguageSettings<LanguageSetting>
	{
		/// <summary>
		/// Creates the language settings with the project's data; a project always has one language.
		/// </summary>
		/// <param name="project">The project.</param>
		public LanguagesSettings(ORKProjectAsset project)
		{
			this.data = new LanguageSetting[] { new LanguageSetting("English", true) };
			this.LoadProject(project);
			this.SetRealIDs(this.data);
		}

		/// <summary>
		/// The file name of the language settings.
		/// </summary>
		public override string FILENAME
		{
			get { return "languages"; }
		}

		/// <summary>
		/// The data type of the languages.
		/// </summary>
		public override ORKDataType DataType
		{
			get { return ORKDataType.Language; }
		}

		/// <summary>
		/// Returns the language the game starts with: the stored option language (if the save game
		/// menu stores it), else the initial language, else the first.
		/// </summary>
		public int GetInitialLanguage()
		{
			if(ORK.SaveGameMenu.storeOptionLanguage && PlayerPrefs.HasKey("languageID"))
			{
				int stored = PlayerPrefs.GetInt("languageID");
				if(stored >= 0 && stored < this.data.Length)
				{
					return stored;
				}
			}
			for(int i = 0; i < this.data.Length; i++)
			{
				if(this.data[i].initialLanguage)
				{
					return i;
				}
			}
			return 0;
		}

		/// <summary>
		/// Creates an array with one new element per language.
		/// </summary>
		public T[] CreateArray<T>() where T : new()
		{
			T[] array = new T[this.data.Length];
			for(int i = 0; i < array.Length; i++)
			{
				array[i] = new T();
			}
			return array;
		}
	}
}
