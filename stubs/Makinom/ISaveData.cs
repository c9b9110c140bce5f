// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
namespace Makinom
{
	/// <summary>
	/// Data that is stored with the framework's save games.
	/// </summary>
	public interface ISaveData
	{
		/// <summary>
		/// Returns the data to save.
		/// </summary>
		DataObject SaveGame();

		/// <summary>
		/// Loads the saved data (null if none was saved).
		/// </summary>
		void LoadGame(DataObject data);
	}
}
