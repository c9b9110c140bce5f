namespace MivoDor
{
	/// <summary>
	/// Text code settings.
	/// </summary>
	public class TextCodeSettings : BaseSettings
	{
		[ORKEditorArray(false, "Add Text Code", "Adds a custom text code.", "",
			"Remove", "Removes this text code.", "", isMove = true, isCopy = true, foldout = true,
			foldoutText = new string[] {"Text Code", "A custom text code and its text.", ""})]
		public CustomTextCode[] textCode = new CustomTextCode[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.TextCodeSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public TextCodeSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				return "textCodeSettings";
			}
		}

		/// <summary>
		/// Gets the custom text codes.
		/// </summary>
		/// <returns>The text codes.</returns>
		public string[] GetTextCodes()
		{
			string[] codes = new string[this.textCode.Length];
			for(int i = 0; i < codes.Length; i++)
			{
				codes[i] = this.textCode[i].code;
			}
			return codes;
		}

		/// <summary>
		/// Replaces the custom text codes in a text.
		/// </summary>
		/// <param name="text">The text.</param>
		public void ReplaceCustomTextCodes(ref string text)
		{
			for(int i = 0; i < this.textCode.Length; i++)
			{
				this.textCode[i].Replace(ref text);
			}
		}
	}
}
