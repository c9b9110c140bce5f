namespace MivoDor
{
	/// <summary>
	/// Data that is read from and written to a data object and edited by the editor.
	/// </summary>
	public interface IBaseData
	{
		/// <summary>
		/// Returns the data of the fields.
		/// </summary>
		DataObject GetData();

		/// <summary>
		/// Sets the fields from the data.
		/// </summary>
		void SetData(DataObject data);

		/// <summary>
		/// Sets up the field (called by the editor).
		/// </summary>
		void EditorAutoSetup(string fieldName);
	}
}
