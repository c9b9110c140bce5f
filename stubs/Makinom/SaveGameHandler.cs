// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System.Collections.Generic;

namespace Makinom
{
	/// <summary>
	/// The framework's save game data: its variables and the registered custom save data.
	/// </summary>
	public class SaveGameHandler
	{
		private Dictionary<string, ISaveData> customData = new Dictionary<string, ISaveData>();

		/// <summary>
		/// Registers custom data that is saved and loaded with the save games under the name.
		/// </summary>
		/// <param name="name">The name of the data.</param>
		/// <param name="saveData">The data.</param>
		/// <param name="beforeSceneLoad">Loaded before the scene loads (no scene loads when the data is set, so all custom data loads then).</param>
		public void RegisterCustomData(string name, ISaveData saveData, bool beforeSceneLoad)
		{
			this.customData[name] = saveData;
		}

		/// <summary>
		/// Returns the save game data.
		/// </summary>
		public DataObject GetSaveData()
		{
			DataObject data = new DataObject();
			data.Set("game", Maki.Game.SaveGame());
			DataObject custom = new DataObject();
			foreach(KeyValuePair<string, ISaveData> pair in this.customData)
			{
				custom.Set(pair.Key, pair.Value.SaveGame());
			}
			data.Set("customData", custom);
			return data;
		}

		/// <summary>
		/// Loads the save game data: tells the plug-ins, replaces the variables and hands each
		/// registered custom data its saved data.
		/// </summary>
		/// <param name="data">The save game data.</param>
		public void SetLoadData(DataObject data)
		{
			if(data != null)
			{
				Maki.Plugins.OnLoadGame();
				Maki.Game.LoadGame(data.GetFile("game"));
				DataObject custom = data.GetFile("customData");
				foreach(KeyValuePair<string, ISaveData> pair in this.customData)
				{
					pair.Value.LoadGame(custom != null ? custom.GetFile(pair.Key) : null);
				}
			}
		}
	}
}
