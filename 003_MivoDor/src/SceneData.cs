/*
 * Keeps the runtime state of one scene: items dropped on the ground, IDs of collected items and
 * finished battles, spawner data and an optional stored position. DropInfo records a dropped
 * shortcut with its placement and rebuilds it as a game object carrying an ItemCollector. Each
 * RemoveAfter counter arms auto-removal for one category. SceneLoaded either re-drops items and
 * rearms the counters (isScene) or counts the counters down and clears a category when its counter
 * reaches zero. Saving and loading follow the save game menu options, and spawner data is written
 * separately by SaveCombatants.
 */
using MivoDor.Behaviours;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Drop Information.
	/// </summary>
	public class DropInfo : ISaveData
	{
		private IShortcut shortcut;
		public Vector3 position = Vector3.zero;
		public Vector3 rotation = Vector3.zero;
		/// <summary>
		/// SaveGame writes it only when it is above zero.
		/// </summary>
		public float despawnTime = -1;

		public DropInfo()
		{ }

		public DropInfo(IShortcut shortcut, Vector3 position, Vector3 rotation, float despawnTime)
		{
			this.shortcut = shortcut;
			this.position = position;
			// The offset is applied only here, so drops restored through LoadGame keep their saved
			// position and are not offset again.
			ORK.InventorySettings.AddDropOffset(ref this.position);
			this.rotation = rotation;
			this.despawnTime = despawnTime;
		}

		public DropInfo(DataObject data)
		{
			this.LoadGame(data);
		}

		public IShortcut Item
		{
			get
			{
				return this.shortcut;
			}
		}

		public GameObject Drop()
		{
			if (this.shortcut != null)
			{
				GameObject go = new GameObject("_ItemDrop:" + this.shortcut.GetName());
				go.transform.SetPositionAndRotation(this.position, Quaternion.Euler(this.rotation));
				// The collector receives this DropInfo instance itself, not a copy.
				go.AddComponent<ItemCollector>().SetDropInfo(this);
				return go;
			}

			// A drop without a shortcut spawns nothing and returns null.
			return null;
		}

		#region ISaveData Members

		public DataObject SaveGame()
		{
			// A drop without a shortcut saves as null, and SceneData.SaveGame stores that null in
			// its drop array.
			if (this.shortcut != null)
			{
				DataObject data = new DataObject();
				data.Set("position", ArrayHelper.ToArray(this.position));
				data.Set("rotation", ArrayHelper.ToArray(this.rotation));
				data.Set("shortcut", this.shortcut.SaveGame());
				if (this.despawnTime > 0)
				{
					data.Set("despawnTime", this.despawnTime);
				}
				return data;
			}

			return null;
		}

		public void LoadGame(DataObject data)
		{
			if (data != null)
			{
				float[] array;
				data.Get("position", out array);
				if (array != null)
				{
					this.position = ArrayHelper.GetVector3(array);
				}
				array = null;
				data.Get("rotation", out array);
				if (array != null)
				{
					this.rotation = ArrayHelper.GetVector3(array);
				}
				DataObject shortcutFile = data.GetFile("shortcut");
				if (shortcutFile != null)
				{
					this.shortcut = ShortcutHelper.Load(shortcutFile);
				}
				data.Get("despawnTime", ref this.despawnTime);
			}
		}

		#endregion
	}

	/// <summary>
	/// Stores collected items, dropped items and finished battles of a scene.
	/// </summary>
	public class SceneData : ISaveData
	{
		/// <summary>
		/// Optional stored position; null after Clear with pos, and saved only when the menu
		/// setting allows it.
		/// </summary>
		private SceneTarget position;
		private List<DropInfo> drops = new List<DropInfo>();
		/// <summary>
		/// -1 means auto-removal is off; a positive value counts down on each SceneLoaded call made
		/// with isScene false. The same rule holds for the three counters below.
		/// </summary>
		private int dropRemoveAfter = -1;
		private List<int> collectedItems = new List<int>();
		private int itemRemoveAfter = -1;
		private List<int> battlesFinished = new List<int>();
		private int battleRemoveAfter = -1;
		private Dictionary<string, DataObject> spawnerData = new Dictionary<string, DataObject>();
		private int combatantRemoveAfter = -1;

		public SceneData()
		{
			// New scene data starts with its counters armed from the current settings.
			this.SetAutoRemove();
		}

		public SceneData(DataObject data)
		{
			// Loaded data does not call SetAutoRemove; its counters come from the save or stay at
			// -1.
			this.LoadGame(data);
		}

		/// <summary>
		/// Each flag empties one category and disarms its counter; the position has no counter.
		/// </summary>
		public void Clear(bool drops, bool collects, bool battles, bool pos, bool spawner)
		{
			if (drops)
			{
				this.drops.Clear();
				this.dropRemoveAfter = -1;
			}
			if (collects)
			{
				this.collectedItems.Clear();
				this.itemRemoveAfter = -1;
			}
			if (battles)
			{
				this.battlesFinished.Clear();
				this.battleRemoveAfter = -1;
			}
			if (pos)
			{
				this.position = null;
			}
			if (spawner)
			{
				this.spawnerData.Clear();
				this.combatantRemoveAfter = -1;
			}
		}

		/*
		 * sets the auto removal depending on the settings.
		 */
		public void SetAutoRemove()
		{
			if (ORK.SaveGameMenu.dropAutoRemove)
			{
				// Example: an after setting of 2 stores 3, so the third SceneLoaded call with
				// isScene false brings it to 0 and clears the drops.
				this.dropRemoveAfter = ORK.SaveGameMenu.dropAutoRemoveAfter + 1;
			}
			if (ORK.SaveGameMenu.itemAutoRemove)
			{
				this.itemRemoveAfter = ORK.SaveGameMenu.itemAutoRemoveAfter + 1;
			}
			if (ORK.SaveGameMenu.battleAutoRemove)
			{
				this.battleRemoveAfter = ORK.SaveGameMenu.battleAutoRemoveAfter + 1;
			}
			if (ORK.SaveGameMenu.combatantAutoRemove)
			{
				this.combatantRemoveAfter = ORK.SaveGameMenu.combatantAutoRemoveAfter + 1;
			}
		}

		/*
		 * increase scene and check scene removal
		 */
		public void SceneLoaded(bool isScene, bool blockAutoRemove)
		{
			if (isScene)
			{
				if (SaveOption.DoNotSave != ORK.SaveGameMenu.dropSaveOption)
				{
					// Drops stay in the list after being spawned, so they appear again on each
					// later load of the scene.
					this.DropAll();
				}
				// Rearming restarts the countdowns; a category whose auto-removal is off in the
				// settings keeps its previous counter.
				this.SetAutoRemove();
			}
			else if (!blockAutoRemove)
			{
				// Counters at -1 or 0 are left alone, so a cleared category is not cleared again.
				if (this.dropRemoveAfter > 0)
				{
					this.dropRemoveAfter--;
					if (this.dropRemoveAfter <= 0)
					{
						this.drops.Clear();
					}
				}
				if (this.itemRemoveAfter > 0)
				{
					this.itemRemoveAfter--;
					if (this.itemRemoveAfter <= 0)
					{
						this.collectedItems.Clear();
					}
				}
				if (this.battleRemoveAfter > 0)
				{
					this.battleRemoveAfter--;
					if (this.battleRemoveAfter <= 0)
					{
						this.battlesFinished.Clear();
					}
				}
				if (this.combatantRemoveAfter > 0)
				{
					this.combatantRemoveAfter--;
					if (this.combatantRemoveAfter <= 0)
					{
						this.spawnerData.Clear();
					}
				}
			}
		}

		public void DropAll()
		{
			for (int n = 0; n < this.drops.Count; n++)
			{
				this.drops[n].Drop();
			}
		}

		public void AddDrop(DropInfo info)
		{
			// DropInfo does not override Equals, so this guard only rejects the same instance.
			if (!this.drops.Contains(info))
			{
				this.drops.Add(info);
			}
		}

		public void RemoveDrop(DropInfo info)
		{
			this.drops.Remove(info);
		}

		/// <summary>
		/// The list acts as a set: collecting twice adds one ID, and un-collecting a missing ID
		/// does nothing.
		/// </summary>
		public void ItemCollected(int sceneID, bool collected)
		{
			if (collected)
			{
				if (!this.collectedItems.Contains(sceneID))
				{
					this.collectedItems.Add(sceneID);
				}
			}
			else
			{
				if (this.collectedItems.Contains(sceneID))
				{
					this.collectedItems.Remove(sceneID);
				}
			}
		}

		public bool IsItemCollected(int sceneID)
		{
			return this.collectedItems.Contains(sceneID);
		}

		public void BattleFinished(int sceneID, bool finished)
		{
			if (finished)
			{
				if (!this.battlesFinished.Contains(sceneID))
				{
					this.battlesFinished.Add(sceneID);
				}
			}
			else
			{
				if (this.battlesFinished.Contains(sceneID))
				{
					this.battlesFinished.Remove(sceneID);
				}
			}
		}

		public bool IsBattleFinished(int sceneID)
		{
			return this.battlesFinished.Contains(sceneID);
		}

		public SceneTarget Position
		{
			get
			{
				return this.position;
			}
			set
			{
				this.position = value;
			}
		}

		/// <summary>
		/// Adds the entry or replaces an existing one for the same ID.
		/// </summary>
		public void SetSpawnerData(string spawnerID, DataObject data)
		{
			if (this.spawnerData.ContainsKey(spawnerID))
			{
				this.spawnerData[spawnerID] = data;
			}
			else
			{
				this.spawnerData.Add(spawnerID, data);
			}
		}

		/// <summary>
		/// Returns the entry and removes it, so a second call for the same ID returns null.
		/// </summary>
		public DataObject GetSpawnerData(string spawnerID)
		{
			if (this.spawnerData.ContainsKey(spawnerID))
			{
				DataObject dobj = this.spawnerData[spawnerID];
				this.spawnerData.Remove(spawnerID);
				return dobj;
			}

			return null;
		}

		#region ISaveData Members

		/// <summary>
		/// Saves the game data.
		/// </summary>
		/// <returns>The game data.</returns>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			// Only the Save option keeps drops; every other option leaves them out of the save.
			if (SaveOption.Save == ORK.SaveGameMenu.dropSaveOption)
			{
				DataObject[] dropData = new DataObject[this.drops.Count];
				for (int n = 0; n < dropData.Length; n++)
				{
					dropData[n] = this.drops[n].SaveGame();
				}
				data.Set("drops", dropData);
				data.Set("dropRemoveAfter", this.dropRemoveAfter);
			}
			if (SaveOption.Save == ORK.SaveGameMenu.itemSaveOption)
			{
				data.Set("collectedItems", this.collectedItems.ToArray());
				data.Set("itemRemoveAfter", this.itemRemoveAfter);
			}
			if (SaveOption.Save == ORK.SaveGameMenu.battlesSaveOption)
			{
				data.Set("battlesFinished", this.battlesFinished.ToArray());
				data.Set("battleRemoveAfter", this.battleRemoveAfter);
			}
			if (ORK.SaveGameMenu.saveScenePosition && this.position != null)
			{
				data.Set("position", this.position.SaveGame());
			}
			// Spawner data is not written here; SaveCombatants adds it to a data object.
			return data;
		}

		/// <summary>
		/// Loads the game data.
		/// </summary>
		/// <param name="data">Game data.</param>
		public void LoadGame(DataObject data)
		{
			if (data != null)
			{
				// Loading follows the current options, so data saved under an option that is now
				// off is ignored.
				if (SaveOption.Save == ORK.SaveGameMenu.dropSaveOption)
				{
					DataObject[] objData = data.GetFileArray("drops");
					if (objData != null)
					{
						for (int n = 0; n < objData.Length; n++)
						{
							DropInfo id = new DropInfo(objData[n]);
							// Drops whose shortcut could not be restored are skipped.
							if (id.Item != null)
							{
								this.drops.Add(id);
							}
						}
					}
					data.Get("dropRemoveAfter", ref this.dropRemoveAfter);
				}
				if (SaveOption.Save == ORK.SaveGameMenu.itemSaveOption)
				{
					int[] intArray;
					data.Get("collectedItems", out intArray);
					if (intArray != null)
					{
						// AddRange appends, so loading into an instance that already holds IDs can
						// produce duplicates.
						this.collectedItems.AddRange(intArray);
					}
					data.Get("itemRemoveAfter", ref this.itemRemoveAfter);
				}
				if (SaveOption.Save == ORK.SaveGameMenu.battlesSaveOption)
				{
					int[] intArray;
					data.Get("battlesFinished", out intArray);
					if (intArray != null)
					{
						this.battlesFinished.AddRange(intArray);
					}
					data.Get("battleRemoveAfter", ref this.battleRemoveAfter);
				}
				if (ORK.SaveGameMenu.saveScenePosition)
				{
					DataObject posFile = data.GetFile("position");
					if (posFile != null)
					{
						this.position = new SceneTarget();
						this.position.LoadGame(posFile);
					}
				}
				// Two layouts are read: an array of ID/data pairs, as SaveCombatants writes it, or
				// a single file read as a dictionary.
				if (CombatantSaveOption.DoNotSave != ORK.SaveGameMenu.saveSpawnedCombatants)
				{
					DataObject[] sdFile = data.GetFileArray("spawnerData");
					if (sdFile != null)
					{
						for (int n = 0; n < sdFile.Length; n++)
						{
							string sID = "";
							sdFile[n].Get("spawnerID", ref sID);
							this.spawnerData.Add(sID, sdFile[n].GetFile("spawnerData"));
						}
					}
					else
					{
						DataObject file = data.GetFile("spawnerData");
						if (file != null)
						{
							this.spawnerData = file.GetData<DataObject>(typeof(DataObject));
							if (this.spawnerData == null)
							{
								// Falls back to an empty dictionary so later lookups never hit
								// null.
								this.spawnerData = new Dictionary<string, DataObject>();
							}
						}
					}
					data.Get("combatantRemoveAfter", ref this.combatantRemoveAfter);
				}
			}
		}

		public void SaveCombatants(DataObject data)
		{
			// When there is no spawner data, nothing is written, including combatantRemoveAfter.
			if (data != null && this.spawnerData.Count > 0)
			{
				DataObject[] dataArray = new DataObject[this.spawnerData.Count];
				int n = 0;
				// Pairs are written in dictionary enumeration order; the ID travels with each
				// entry, so the order does not matter on load.
				foreach (KeyValuePair<string, DataObject> pair in this.spawnerData)
				{
					dataArray[n] = new DataObject();
					dataArray[n].Set("spawnerID", pair.Key);
					dataArray[n].Set("spawnerData", pair.Value);
					n++;
				}
				data.Set("spawnerData", dataArray);
				data.Set("combatantRemoveAfter", this.combatantRemoveAfter);
			}
		}

		#endregion
	}
}
