namespace MivoDor
{
	/// <summary>
	/// How the editor selects the language whose texts are edited.
	/// </summary>
	public enum EditorLanguageSelectionType
	{
		/// <summary>
		/// A popup of the languages.
		/// </summary>
		Popup,

		/// <summary>
		/// A grid of language buttons.
		/// </summary>
		ButtonGrid
	}
}
