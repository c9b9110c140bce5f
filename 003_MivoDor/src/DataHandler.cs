using System;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Holds the settings of the loaded project, and the editor's lists of added, removed and moved
	/// entries that stored references need to follow.
	/// </summary>
	public class DataHandler
	{
		private ORKProjectAsset projectAsset;

		private Type[] types;

		private CoreSettings[] settings;

		/// <summary>
		/// Added entries: the data type and the index (-1 if the entry was appended).
		/// </summary>
		public List<KeyValuePair<ORKDataType, int>> addList;

		/// <summary>
		/// Removed entries: the data type, the index and an additional index (-1 if not used).
		/// </summary>
		public List<KeyValuePair<ORKDataType, KeyValuePair<int, int>>> removeList;

		/// <summary>
		/// Moved entries: the data type and the move.
		/// </summary>
		public List<KeyValuePair<ORKDataType, DataMoveInformation>> moveList;

		/// <summary>
		/// Creates the data handler for the settings types.
		/// </summary>
		/// <param name="types">The settings types, created in this order.</param>
		public DataHandler(Type[] types)
		{
			this.types = types;
			this.settings = new CoreSettings[types.Length];
		}

		/// <summary>
		/// The loaded project asset.
		/// </summary>
		public ORKProjectAsset ProjectAsset
		{
			get { return this.projectAsset; }
			set { this.projectAsset = value; }
		}

		/// <summary>
		/// Loads the project: creates every settings class with the project's data.
		/// </summary>
		/// <param name="project">The project asset, null for empty settings.</param>
		public void SetProject(ORKProjectAsset project)
		{
			this.projectAsset = project;
			this.settings = new CoreSettings[this.types.Length];
			this.addList = null;
			this.removeList = null;
			this.moveList = null;
			for(int i = 0; i < this.types.Length; i++)
			{
				this.Get(i);
			}
		}

		/// <summary>
		/// All settings, in the order of their types.
		/// </summary>
		public CoreSettings[] All
		{
			get
			{
				for(int i = 0; i < this.types.Length; i++)
				{
					this.Get(i);
				}
				return (CoreSettings[])this.settings.Clone();
			}
		}

		/// <summary>
		/// Returns the settings of the type; created with the project when first needed.
		/// </summary>
		public T Get<T>() where T : CoreSettings
		{
			int index = Array.IndexOf(this.types, typeof(T));
			return index >= 0 ? (T)this.Get(index) : null;
		}

		private CoreSettings Get(int index)
		{
			if(this.settings[index] == null)
			{
				this.settings[index] = (CoreSettings)Activator.CreateInstance(this.types[index], new object[] { this.projectAsset });
			}
			return this.settings[index];
		}

		/// <summary>
		/// Returns the data files of all settings, by file name, as they would be saved.
		/// </summary>
		/// <param name="encrypt">Encrypt the data files.</param>
		public Dictionary<string, ORKDataFile> GetSaveData(bool encrypt)
		{
			Dictionary<string, ORKDataFile> list = new Dictionary<string, ORKDataFile>();
			CoreSettings[] all = this.All;
			for(int i = 0; i < all.Length; i++)
			{
				list[all[i].FILENAME] = all[i].GetData().GetDataFile(all[i].FILENAME, encrypt);
			}
			return list;
		}

		/// <summary>
		/// Returns the data files of the loaded project, by file name.
		/// </summary>
		public Dictionary<string, ORKDataFile> GetLoadData()
		{
			return this.projectAsset != null ?
				this.projectAsset.GetDataList() :
				new Dictionary<string, ORKDataFile>();
		}

		/// <summary>
		/// Lists the data files that differ between two sets of data files: one line per file.
		/// </summary>
		/// <returns>The differences.</returns>
		/// <param name="oldData">The old data files.</param>
		/// <param name="newData">The new data files.</param>
		public List<string> GetFileDifferences(Dictionary<string, ORKDataFile> oldData, Dictionary<string, ORKDataFile> newData)
		{
			List<string> list = new List<string>();
			foreach(KeyValuePair<string, ORKDataFile> pair in newData)
			{
				ORKDataFile file = null;
				if(!oldData.TryGetValue(pair.Key, out file) || file == null)
				{
					list.Add(pair.Key + ": new");
				}
				else if(pair.Value == null || file.GetXML() != pair.Value.GetXML())
				{
					list.Add(pair.Key + ": changed");
				}
			}
			foreach(KeyValuePair<string, ORKDataFile> pair in oldData)
			{
				if(!newData.ContainsKey(pair.Key))
				{
					list.Add(pair.Key + ": removed");
				}
			}
			return list;
		}
	}
}
