namespace MivoDor
{
	/// <summary>
	/// A custom text code and the text replacing it.
	/// </summary>
	public class CustomTextCode : BaseData
	{
		[ORKEditorHelp("Text Code", "The text code that is replaced, e.g. '#myname'.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string code = "";

		[ORKEditorHelp("Text", "The text replacing the text code.", "")]
		[ORKEditorInfo(isTextArea = true)]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.CustomTextCode"/> class.
		/// </summary>
		public CustomTextCode()
		{
		}

		/// <summary>
		/// Replaces the text code in a text.
		/// </summary>
		/// <param name="text">The text.</param>
		public void Replace(ref string text)
		{
			if(this.code.Length > 0 && text.Contains(this.code))
			{
				text = text.Replace(this.code, this.text[ORK.Game.Language]);
			}
		}
	}
}
