namespace MivoDor
{
	/// <summary>
	/// Data that is stored in save games.
	/// </summary>
	public interface ISaveData
	{
		/// <summary>
		/// Returns the data to save.
		/// </summary>
		DataObject SaveGame();

		/// <summary>
		/// Loads the saved data.
		/// </summary>
		void LoadGame(DataObject data);
	}
}
