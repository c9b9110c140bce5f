/*
 * Stores, lists and restores game saves in numbered slots, keeping every slot behind one integer
 * index: regular slots are 0 and up, -1 is an in-memory retry save and autosave slot i is -2 - i.
 * Saving builds one DataObject from the game systems and registered custom data, turns it to XML,
 * then compresses, optionally encrypts and writes it to PlayerPrefs, a .save file or static
 * methods found by reflection. Loading reverses that path and splits in two: SetLoadData restores
 * pre-scene data and starts a SceneChanger, and Loaded restores groups, camera, audio and
 * post-scene custom data, then clears IsLoading and raises GameLoaded. Slot labels and the newest
 * save for Continue are cached together and rebuilt whenever filesChanged is set.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Reflection;
using MivoDor.XML;
using MivoDor.UI;
using MivoDor.Behaviours;

namespace MivoDor
{
	public class SaveGameHandler
	{
		/// <summary>
		/// Sentinel index for the memory-only retry save; LoadFile, DeleteFile and FileExists
		/// branch on it before any storage check.
		/// </summary>
		public static int RETRY_INDEX = -1;
		/// <summary>
		/// Index of the first autosave slot; further autosaves count down, so Mathf.Abs(index + 2)
		/// turns -2, -3, -4 into slots 0, 1, 2.
		/// </summary>
		public static int AUTOSAVE_INDEX = -2;
		
		/// <summary>
		/// Optional; when set, data is compressed before saving and decompressed after reading,
		/// including the retry copy.
		/// </summary>
		protected ICompressionHandler compressionHandler = null;
		
		public SaveGameHandler ()
		{
		}
		
		public virtual void Clear()
		{
			// Only the counter is reset; slot caches, retry data and registered custom data are
			// kept.
			this.saveCount = 0;
		}
		
		
		public virtual void SetCompression(ICompressionHandler compressionHandler)
		{
			this.compressionHandler = compressionHandler;
		}
		
		
		/// <summary>
		/// Resolved lazily the first time a custom storage call finds its MethodInfo null; any
		/// method whose name or parameter list does not match stays null and that operation is
		/// skipped.
		/// </summary>
		protected virtual void LoadCustomFunctions()
		{
			System.Type saveMenuType = ORK.Core.TypeHandler.GetType(ORK.SaveGameMenu.className);
			if(saveMenuType != null)
			{
				this.customSave = saveMenuType.GetMethod(ORK.SaveGameMenu.saveFunctionName,
					new System.Type[]{typeof(int), typeof(string)});
				this.customLoad = saveMenuType.GetMethod(ORK.SaveGameMenu.loadFunctionName,
					new System.Type[]{typeof(int)});
				this.customDelete = saveMenuType.GetMethod(ORK.SaveGameMenu.deleteFunctionName,
					new System.Type[]{typeof(int)});
				this.customExists = saveMenuType.GetMethod(ORK.SaveGameMenu.existsFunctionName,
					new System.Type[]{typeof(int)});
			}
		}
		
		
		
		#region SaveData
		

		/// <summary>
		/// Label caches for regular and autosave slots, filled together by CreateInfos.
		/// </summary>
		protected GUIContent[] fileInfos = null;
		protected GUIContent[] autoInfo = null;
		
		protected MethodInfo customSave = null;
		protected MethodInfo customLoad = null;
		protected MethodInfo customExists = null;
		protected MethodInfo customDelete = null;
		protected Notify savedHandler = null;
		protected Notify loadedHandler = null;
		
		protected bool isLoading = false;
		protected bool filesChanged = true;
		protected string retryData = "";
		
		/// <summary>
		/// Starts at -2, which is not above RETRY_INDEX, so a retry has nothing to fall back to
		/// until a save to a regular slot or a load sets it.
		/// </summary>
		protected int lastIndex = -2;
		protected int saveCount = 0;

		/// <summary>
		/// -10 lies outside every valid index range, so HasContinue is false until CreateInfos
		/// finds a save.
		/// </summary>
		protected int latestSaveIndex = -10;
		protected int latestTimestamp = 0;
		
		/// <summary>
		/// Custom data keyed by name, split by whether it is restored before or after the scene
		/// change; the same name may sit in both.
		/// </summary>
		protected Dictionary<string, ISaveData> customDataPreLoad = new Dictionary<string, ISaveData>();
		protected Dictionary<string, ISaveData> customDataPostLoad = new Dictionary<string, ISaveData>();
		
		
		public virtual int LastIndex
		{
			get
			{
				return this.lastIndex;
			}
		}
		
		public event Notify GameSaved
		{
			add
			{
				this.savedHandler += value;
			}
			remove
			{
				this.savedHandler -= value;
			}
		}
		
		public event Notify GameLoaded
		{
			add
			{
				this.loadedHandler += value;
			}
			remove
			{
				this.loadedHandler -= value;
			}
		}
		

		public virtual void RegisterCustomData(string name, ISaveData saveData, bool beforeSceneLoad)
		{
			if(beforeSceneLoad)
			{
				// A duplicate name does not throw: the new handler replaces the old one after a
				// warning.
				if(this.customDataPreLoad.ContainsKey(name))
				{
					Debug.LogWarning("Warning: Custom save data with name '"+name+"' already registered (before scene load).");
					this.customDataPreLoad[name] = saveData;
				}
				else
				{
					this.customDataPreLoad.Add(name, saveData);
				}
			}
			else
			{
				if(this.customDataPostLoad.ContainsKey(name))
				{
					Debug.LogWarning("Warning: Custom save data with name '"+name+"' already registered (after scene load).");
					this.customDataPostLoad[name] = saveData;
				}
				else
				{
					this.customDataPostLoad.Add(name, saveData);
				}
			}
		}
		
		public virtual void UnregisterCustomData(string name, bool beforeSceneLoad)
		{
			if(beforeSceneLoad)
			{
				// A name that was never registered is ignored.
				if(this.customDataPreLoad.ContainsKey(name))
				{
					this.customDataPreLoad.Remove(name);
				}
			}
			else
			{
				if(this.customDataPostLoad.ContainsKey(name))
				{
					this.customDataPostLoad.Remove(name);
				}
			}
		}
		
		
		public virtual void Save(int index)
		{
			// Marks the slot label cache stale so the next menu query rereads the files.
			this.filesChanged = true;
			// Incremented before the data is built, so the stored saveCount and the %s text
			// already include this save.
			this.saveCount++;
			this.SaveFile(index, this.GetSaveData().GetDataFile(this.GetFileName(index), false).GetXML());

			// Only regular slots notify the save menu; retry and autosave saves skip it.
			if(index >= 0)
			{
				ORK.SaveGameMenu.saveMenu.SavedGame();
			}
			if(this.savedHandler != null)
			{
				this.savedHandler();
			}
		}
		
		public virtual DataObject GetSaveData()
		{
			DataObject data = new DataObject();
			

			// Seconds since 1970-01-01 taken from local time; CreateFileInfo compares these to
			// find the newest save.
			int timestamp = (int)(System.DateTime.Now - new System.DateTime(1970, 1, 1, 0, 0 ,0)).TotalSeconds;
			data.Set("savetimestamp", timestamp);
			
			// Builds the slot label text that CreateFileInfo later shows; %s becomes the formatted
			// save count, and any % left over is swapped for the slot name when the label is
			// created.
			string info = ORK.SaveGameMenu.GetFileInfo().text.Replace("%s", ORK.TextDisplaySettings.numberFormatting.FormatInt(
				this.saveCount));
			if(ORK.SaveGameMenu.saveTime)
			{
				info = info.Replace("%t", ORK.Game.GetTimeString());
			}

			data.Set("saveCount", this.saveCount);
			
			//Game
			data.Set("game", ORK.Game.SaveGame());
			
			//Statistics
			if(ORK.SaveGameMenu.saveStatistics)
			{
				data.Set("statistic", ORK.Statistic.SaveGame());
			}
			
			//Audio
			data.Set("audio", ORK.Audio.SaveGame());
			
			//Player
			if(ORK.SaveGameMenu.saveGroups)
			{
				Combatant leader = ORK.Game.ActiveGroup.Leader;
				if(leader != null)
				{
					//File info
					info = info.Replace("%n", leader.GetName());
					info = info.Replace("%l", leader.Status.LevelFormatted);
					// %cl must be replaced before %c, otherwise "%cl" would turn into the class
					// name followed by "l".
					info = info.Replace("%cl", leader.Class.LevelFormatted);
					info = info.Replace("%c", leader.Class.Current.GetName());
				}
				data.Set("groups", ORK.Game.PlayerHandler.SaveGame());

				//Save Position
				if(ORK.SaveGameMenu.saveGroupPosition)
				{
					// The scene name is what SetLoadData later uses to override the default load
					// scene.
					data.Set("scenename", SceneManager.GetActiveScene().name);
					//File info
					info = info.Replace("%a", ORK.Areas.GetName(ORK.Game.AreaID));
					
					if(ORK.SaveGameMenu.saveCameraPosition)
					{
						Camera cam = ORK.Game.Camera;
						if(cam != null)
						{
							data.Set("campos", ArrayHelper.ToArray(cam.transform.position));
							data.Set("camrot", ArrayHelper.ToArray(cam.transform.eulerAngles));
							data.Set("camfov", cam.fieldOfView);
						}
					}
				}
			}
			
			TextHelper.ReplaceSpecials(ref info, ORK.Game.Variables);
			data.Set("fileInfo", info);
		
			// Custom data is written only when something is registered, so SetLoadData and Loaded
			// treat a missing section as nothing to restore.
			if(this.customDataPreLoad.Count > 0)
			{
				DataObject customDataObject = new DataObject();
				foreach(KeyValuePair<string, ISaveData> pair in this.customDataPreLoad)
				{
					customDataObject.Set(pair.Key, pair.Value.SaveGame());
				}
				data.Set("customDataPreLoad", customDataObject);
			}	
			if(this.customDataPostLoad.Count > 0)
			{
				DataObject customDataObject = new DataObject();
				foreach(KeyValuePair<string, ISaveData> pair in this.customDataPostLoad)
				{
					customDataObject.Set(pair.Key, pair.Value.SaveGame());
				}
				data.Set("customDataPostLoad", customDataObject);
			}	
			
			return data;
		}

		
		public virtual bool IsLoading
		{
			get
			{
				return this.isLoading;
			}
		}
		
		public virtual void Load(int index)
		{
			// A missing slot makes this a no-op, so the running game is not cleared.
			if(this.FileExists(index))
			{
				// Game state is cleared and the game stopped before reading, so the loaded data is
				// applied to an empty state.
				ORK.Clear(false, false);
				ORK.Game.Running = false;
			
				
				ORK.Plugins.OnLoadGame();
				
				
				DataObject data = this.LoadFile(index);
				if(data != null)
				{
					// Recording the index lets a later retry fall back to this slot when no retry
					// data is held.
					this.lastIndex = index;
					this.SetLoadData(data);
				}
			}
		}

		public virtual void SetLoadData(DataObject data)
		{
			if(data != null)
			{
				this.isLoading = true;
				//Load preLoad
				string scene = ORK.SaveGameMenu.saveSceneName;
				int spawnID = ORK.SaveGameMenu.saveSpawnID;
				data.Get("saveCount", ref this.saveCount);
				//Game
				ORK.Game.LoadGame(data.GetFile("game"));
				//Statistic
				if(ORK.SaveGameMenu.saveStatistics)
				{
					ORK.Statistic.LoadGame(data.GetFile("statistic"));
				}
				
				//Set Position and Scene
				if(ORK.SaveGameMenu.saveGroups && ORK.SaveGameMenu.saveGroupPosition)
				{
					string sceneName = null;
					data.Get("scenename", ref sceneName);
					if(sceneName != null)
					{
						scene = sceneName;
						spawnID = -1;
					}
				}
				
				//Custom Load
				DataObject customData = data.GetFile("customDataPreLoad");
				if(customData != null)
				{
					// Only handlers registered now are restored, each from the child node under
					// its own name; saved entries with no registered handler are ignored.
					foreach(KeyValuePair<string, ISaveData> pair in this.customDataPreLoad)
					{
						pair.Value.LoadGame(customData.GetFile(pair.Key));
					}
				}
				
				//Change Scene
				SceneChanger scenechanger = new GameObject("_LoadSceneChanger").AddComponent<SceneChanger>();
				// The whole DataObject is handed to the scene changer, which carries the
				// after-scene part of the load.
				scenechanger.LoadSaveGame(scene, data, spawnID);
				
				ORK.SaveGameMenu.loadMenu.LoadSaveGame(scenechanger);
			}
		}
		
		/// <summary>
		/// Second half of a load: restores data that needs the new scene, then always refreshes
		/// global events and HUDs, clears IsLoading and raises GameLoaded, even when data is null.
		/// </summary>
		public virtual void Loaded(DataObject data)
		{
			if(data != null)
			{
				//Load after scene load
				DataObject customData = data.GetFile("customDataPostLoad");
				if(customData != null)
				{
					foreach(KeyValuePair<string, ISaveData> pair in this.customDataPostLoad)
					{
						pair.Value.LoadGame(customData.GetFile(pair.Key));
					}
				}
				
				//Players
				if(ORK.SaveGameMenu.saveGroups)
				{
					ORK.Game.PlayerHandler.LoadGame(data.GetFile("groups"));
					
					//Camera changes
					Camera cam = ORK.Game.Camera;
					if(cam != null)
					{
						ORK.GameControls.cameraControl.AddCameraControl(cam.gameObject);
					}
					if(ORK.SaveGameMenu.saveGroupPosition)
					{
						if(ORK.SaveGameMenu.saveCameraPosition
						   && cam != null)
						{
							float[] data2 = null;
							data.Get("campos", out data2);
							// Position and rotation are applied only when the saved array has
							// values; the field of view falls back to the camera's current value.
							if(data2 != null && data2.Length != 0)
							{
								cam.transform.position = ArrayHelper.GetVector3(data2);
							}
							data2 = null;
							data.Get("camrot", out data2);
							if(data2 != null && data2.Length != 0)
							{
								cam.transform.eulerAngles = ArrayHelper.GetVector3(data2);
							}
							float finalFov = cam.fieldOfView;
							data.Get("camfov", ref finalFov);
							cam.fieldOfView = finalFov;
						}
					}
					
					//Load music
					if(data.Contains<int>("musicID"))
					{
						int mID = -1;
						data.Get("musicID", ref mID);
						// A negative music ID leaves music untouched.
						if(mID >= 0)
						{
							float time = 0;
							data.Get("musictime", ref time);
							
							MusicChannel channel = ORK.Audio.GetMusicChannel(0);
							channel.Stop();
							channel.PlayFromTime(mID, 1.0f, time);
						}
					}
					else if(data.Contains<DataObject>("music"))
					{
						ORK.Audio.LoadGame(data.GetFile("music"));
					}
					else
					{
						ORK.Audio.LoadGame(data.GetFile("audio"));
					}
				}
			}
			
			

			
			//Refresh HUDs
			ORK.GlobalEvents.InitGlobalEvents();
			ORK.GUI.RecreateHUDs();
			
			this.isLoading = false;
			if(this.loadedHandler != null)
			{
				this.loadedHandler();
			}
		}
		
		public virtual void FilesChanged()
		{
			this.filesChanged = true;
		}
		
		public virtual GUIContent GetFileInfo(int index)
		{
			// Rebuilds all labels when files changed, either cache is missing or a regular slot's
			// entry is empty.
			if((this.filesChanged
			    || this.fileInfos == null
			    || (index >= 0 && this.fileInfos[index] == null))
			   || this.autoInfo == null)
			{
				this.CreateInfos();
			}
			
			if(index <= AUTOSAVE_INDEX)
			{
				// Autosave index -2 - i reads autoInfo[i], for example -3 reads autoInfo[1].
				return this.autoInfo[Mathf.Abs(index+2)];
			}
			return this.fileInfos[index];
		}
		
		public virtual void CreateInfos()
		{
			// Resets the newest-save search, since CreateFileInfo updates it as it reads each
			// existing slot.
			this.latestSaveIndex = -10;
			this.latestTimestamp = -1;
			this.filesChanged = false;
			this.fileInfos = new GUIContent[ORK.SaveGameMenu.saveSlots];
			for(int i = 0; i < this.fileInfos.Length; i++)
			{
				this.fileInfos[i] = this.CreateFileInfo(i);
			}
			this.autoInfo = new GUIContent[ORK.SaveGameMenu.autoSaveSlots];
			// Autosaves are scanned after regular slots; because only a strictly newer timestamp
			// wins, a regular slot keeps a tie.
			for(int i = 0; i < this.autoInfo.Length; i++)
			{
				this.autoInfo[i] = this.CreateFileInfo(AUTOSAVE_INDEX - i);
			}
		}
		
		public virtual GUIContent CreateFileInfo(int index)
		{
			GUIContent info;
			if(this.FileExists(index))
			{
				//Exists, normal info
				info = ORK.SaveGameMenu.GetFileInfo();
				
				DataObject xmldata= this.LoadFile(index);

				string str = "";
				xmldata.Get("fileInfo", ref str);
				info.text = str;
				
				int timestamp = 0;
				xmldata.Get("savetimestamp", ref timestamp);
				// latestTimestamp starts at -1, so a save whose timestamp is missing, read as 0,
				// is still chosen when nothing newer exists.
				if(timestamp > this.latestTimestamp)
				{
					this.latestSaveIndex = index;
					this.latestTimestamp = timestamp;
				}
			}
			else
			{
				//empty
				info = ORK.SaveGameMenu.GetEmptyInfo();
			}
			// Any % left in the label becomes the slot name; autosave -3 uses GetAutoName(1),
			// regular slot 2 uses GetSaveName(2).
			if(index <= AUTOSAVE_INDEX)
			{
				info.text = info.text.Replace(
					"%", ORK.SaveGameMenu.GetAutoName(Mathf.Abs(index + 2)));
			}
			else
			{
				info.text = info.text.Replace("%", ORK.SaveGameMenu.GetSaveName(index));
			}
			return info;
		}
		
		
		/// <summary>
		/// Fills list and action as parallel lists, the chosen entry's position giving the slot
		/// index to act on; a cancel button is appended last.
		/// </summary>
		public virtual void GetFileList(bool isLoad, 
		                                bool allAutoSlots,
		                                ref List<ChoiceContent> list,
		                                ref List<int> action,
		                                AddCancelButton cancelButton,
		                                CustomChoiceSkin fileSkin, CustomChoiceSkin emptySkin)
		{
			// Autosaves appear only when loading, ahead of regular slots, and only existing ones
			// unless allAutoSlots is set; a missing one is shown but disabled.
			if(isLoad)
			{
				//Auto Slots
				for(int i = 0; i < ORK.SaveGameMenu.autoSaveSlots; i++)
				{
					int index = SaveGameHandler.AUTOSAVE_INDEX - i;
					bool exists = FileExists(index);
					if(allAutoSlots || exists)
					{
						ChoiceContent choice = new ChoiceContent(GetFileInfo(index), exists);
						
						if(exists)
						{
							fileSkin.SetSkin (choice);
						}
						else
						{
							emptySkin.SetSkin (choice);
						}
						
						list.Add(choice);
						action.Add(index);
					}
				}
			}
			//Slots
			for(int i = 0; i < ORK.SaveGameMenu.saveSlots; i++)
			{
				bool exists = FileExists(i);
				// When saving every regular slot can be chosen; when loading only existing ones
				// can.
				ChoiceContent choice2 = new ChoiceContent(GetFileInfo(i), !isLoad || exists);
				
				if(exists)
				{
					fileSkin.SetSkin (choice2);
				}
				else
				{
					emptySkin.SetSkin (choice2);
				}
				
				list.Add(choice2);
				action.Add(i);
			}
			
			cancelButton.AddButton(null, list, action);
		}
		
		public virtual ChoiceContent[] GetAutoSaveSlotChoice()
		{
			// One extra element holds the cancel button in the last position.
			ChoiceContent[] choices = new ChoiceContent[ORK.SaveGameMenu.autoSaveSlots + 1];
			for(int i = 0; i < ORK.SaveGameMenu.autoSaveSlots; i++)
			{
				choices[i] = new ChoiceContent(this.GetFileInfo(SaveGameHandler.AUTOSAVE_INDEX - i));
			}
			choices[choices.Length-1] = ORK.GUI.Settings.defaultButtons.cancelButton.GetChoiceContent();
			return choices;
		}

		public virtual bool HasContinue()
		{
			if(this.filesChanged)
			{
				this.CreateInfos();
			}
			// && binds tighter than ||, so unless latestSaveIndex is RETRY_INDEX it must be an
			// autosave index or a regular slot in range and its file must exist.
			return this.latestSaveIndex == SaveGameHandler.RETRY_INDEX
				|| (this.latestSaveIndex <= SaveGameHandler.AUTOSAVE_INDEX
				    || (this.latestSaveIndex >= 0 && this.latestSaveIndex < ORK.SaveGameMenu.saveSlots)) && this.FileExists(this.latestSaveIndex);
		}
		
		public virtual void Continue()
		{
			this.Load(this.latestSaveIndex);
		}
		

		
		
		protected virtual void SaveFile(int index, string data)
		{
			// Compression comes before encryption, and LoadFile undoes them in reverse order.
			if(this.compressionHandler != null)
			{
				data = this.compressionHandler.CompressString(data);
			}
			// Set for every index, before storage is chosen, so a retry can later fall back to it.
			this.lastIndex = index;

			if(index == SaveGameHandler.RETRY_INDEX)
			{
				// The retry copy is kept in memory only and is never encrypted.
				this.retryData = data;
				return;
			}
			
			// WebGL always uses PlayerPrefs, whatever storage is configured.
			if(ORK.SaveGameMenu.IsPlayerPrefs || Application.platform == RuntimePlatform.WebGLPlayer)
			{
				PlayerPrefs.SetString(this.GetFileName(index),
				                      ORK.SaveGameMenu.encryptData ? ORKCore.SecurityHandler.SaveGame(data) : data);
				PlayerPrefs.Save();
			}
			else if(ORK.SaveGameMenu.IsFilePersistentDataPath || ORK.SaveGameMenu.IsFileDataPath)
			{
				// The file is GetSavePath() + GetFileName(index) + ".save"; the directory is
				// created on first save.
				string savePath = ORK.SaveGameMenu.GetSavePath();
				if(!Directory.Exists(savePath))
				{
					Directory.CreateDirectory(savePath);
				}
				StreamWriter savefile = new StreamWriter(savePath+this.GetFileName(index)+".save");
				savefile.Write(ORK.SaveGameMenu.encryptData ? ORKCore.SecurityHandler.SaveGame(data) : data);
				savefile.Flush();
				savefile.Close();
			}
			else if(ORK.SaveGameMenu.IsCustom)
			{
				try
				{
					if(this.customSave == null)
					{
						this.LoadCustomFunctions();
					}
					if(this.customSave != null)
					{
						// Invoked with no target object, so the custom save method is static and
						// receives the index and the final text.
						this.customSave.Invoke(null, new object[]{index,
							(ORK.SaveGameMenu.encryptData ? ORKCore.SecurityHandler.SaveGame(data) : data)});
					}
				}
				catch(System.Exception e)
				{
					// A failing custom save is logged and does not stop Save from notifying the
					// menu and GameSaved handlers.
					Debug.LogWarning("Error occured calling custom save function: "+e.Message);
				}
			}
		}
		
		public virtual DataObject LoadFile(int index)
		{
			if(index == SaveGameHandler.RETRY_INDEX)
			{
				if(this.retryData != "")
				{
					return new XMLParser(this.compressionHandler != null
					                     ? this.compressionHandler.DecompressString(this.retryData) 
					                     : this.retryData, null).Parse();
				}
				else if(this.lastIndex > SaveGameHandler.RETRY_INDEX)
				{
					return this.LoadFile(this.lastIndex);
				}
			}
			else if(this.FileExists(index))
			{
				if(ORK.SaveGameMenu.IsPlayerPrefs || Application.platform == RuntimePlatform.WebGLPlayer)
				{
					string data = PlayerPrefs.GetString(this.GetFileName(index));
					// Stored text always passes through SecurityHandler.LoadGame before
					// decompression, whichever way encryptData is set.
					data = ORKCore.SecurityHandler.LoadGame(data);
					if(this.compressionHandler != null)
					{
						data = this.compressionHandler.DecompressString(data);
					}
					return new XMLParser(data, null).Parse();
				}
				else if(ORK.SaveGameMenu.IsFilePersistentDataPath || ORK.SaveGameMenu.IsFileDataPath)
				{
					StreamReader sr=new StreamReader(ORK.SaveGameMenu.GetSavePath()+this.GetFileName(index)+".save");
					string data=sr.ReadToEnd();
					sr.Close();
					data = ORKCore.SecurityHandler.LoadGame(data);
					if(this.compressionHandler != null)
					{
						data = this.compressionHandler.DecompressString(data);
					}
					return new XMLParser(data, null).Parse();
				}
				else if(ORK.SaveGameMenu.IsCustom)
				{
					try
					{
						if(this.customLoad == null)
						{
							this.LoadCustomFunctions();
						}
						if(this.customLoad != null)
						{
							object data = this.customLoad.Invoke(null, new object[]{index});
							// Only a string result is parsed; any other return value falls through
							// to the empty result.
							if(data is string)
							{
								string result = ORKCore.SecurityHandler.LoadGame((string)data);
								if(this.compressionHandler != null)
								{
									result = this.compressionHandler.DecompressString(result);
								}
								return new XMLParser(result, null).Parse();
							}
						}
					}
					catch(System.Exception e)
					{
						Debug.LogWarning("Error occured while calling custom load function: "+e.Message);
					}
				}
			}
			// Missing or unreadable saves return an empty DataObject, not null, so callers can
			// read keys without a null check.
			return new DataObject();
		}
		
		public virtual void DeleteFile(int index)
		{
			if(index == SaveGameHandler.RETRY_INDEX)
			{
				this.retryData = "";
				// Resetting to -2 also stops a retry from falling back to the last slot.
				this.lastIndex = -2;
			}
			else if(this.FileExists(index))
			{
				if(ORK.SaveGameMenu.IsPlayerPrefs || Application.platform == RuntimePlatform.WebGLPlayer)
				{
					PlayerPrefs.DeleteKey(this.GetFileName(index));
				}
				else if(ORK.SaveGameMenu.IsFilePersistentDataPath || ORK.SaveGameMenu.IsFileDataPath)
				{
					File.Delete(ORK.SaveGameMenu.GetSavePath()+this.GetFileName(index)+".save");
				}
				else if(ORK.SaveGameMenu.IsCustom)
				{
					try
					{
						if(this.customDelete == null)
						{
							this.LoadCustomFunctions();
						}
						if(this.customDelete != null)
						{
							this.customDelete.Invoke(null, new object[]{index});
						}
					}
					catch(System.Exception e)
					{
						Debug.LogWarning("Error occured while calling custom delete function: "+e.Message);
					}
				}
			}
			// Labels and the newest save are rebuilt after every delete, even when nothing was
			// deleted.
			this.CreateInfos();
		}
		
		
		
		/// <summary>
		/// True when any autosave or regular slot holds a save; the retry save is not checked.
		/// </summary>
		public virtual bool FileExists()
		{
			for(int i = 0; i < ORK.SaveGameMenu.autoSaveSlots; i++)
			{
				int index = SaveGameHandler.AUTOSAVE_INDEX - i;
				if(this.FileExists(index))
				{
					return true;
				}
			}
			for (int i=0; i < ORK.SaveGameMenu.saveSlots; i++) 
			{
				if(this.FileExists(i)) 
				{
					return true;
				}
			}
			return false;
		}
		
		public virtual bool FileExists(int index)
		{
			if(index == SaveGameHandler.RETRY_INDEX)
			{
				if(this.retryData != "")
				{
					return true;
				}
				else if(this.lastIndex > SaveGameHandler.RETRY_INDEX)
				{
					// Mirrors LoadFile: with no retry data, a retry exists only if the last
					// regular slot does.
					return this.FileExists(this.lastIndex);
				}
			}
			else if(ORK.SaveGameMenu.IsPlayerPrefs || Application.platform == RuntimePlatform.WebGLPlayer)
			{
				return PlayerPrefs.HasKey(this.GetFileName(index));
			}
			else if(ORK.SaveGameMenu.IsFilePersistentDataPath || ORK.SaveGameMenu.IsFileDataPath)
			{
				return File.Exists(ORK.SaveGameMenu.GetSavePath()+this.GetFileName(index)+".save");
			}
			else if(ORK.SaveGameMenu.IsCustom)
			{
				try
				{
					if(this.customExists == null)
					{
						this.LoadCustomFunctions();
					}
					if(this.customExists != null)
					{
						object data = this.customExists.Invoke(null, new object[]{index});
						// A custom exists method that returns anything but a bool counts as no
						// file.
						if(data is System.Boolean)
						{
							return (System.Boolean)data;
						}
					}
				}
				catch(System.Exception e)
				{
					Debug.LogWarning("Error occured while calling custom file exists function: "+e.Message);
				}
			}
			return false;
		}
		
		
		
		/// <summary>
		/// Autosave -2 maps to "savegameAUTO", -3 to "savegameAUTO1"; slot 0 is "savegame0". The
		/// same name is the PlayerPrefs key and the file name stem.
		/// </summary>
		public virtual string GetFileName(int index)
		{
			if(index <= AUTOSAVE_INDEX)
			{
				index = Mathf.Abs(index + 2);
				if(index == 0)
				{
					return "savegameAUTO";
				}
				else
				{
					return "savegameAUTO"+index;
				}
			}
			return "savegame"+(index);
		}
		
		public virtual string GetFileNumberText(int index)
		{
			if(index <= AUTOSAVE_INDEX)
			{
				index = Mathf.Abs(index + 2);

				return ORK.SaveGameMenu.GetAutoName(Mathf.Abs(index));
			}
			// Regular slots are numbered from 1 for display, so slot 0 shows "1".
			return (index+1)+"";
		}
		
		public virtual bool RetryAvailable()
		{
			// Unlike FileExists(RETRY_INDEX), this does not check that the last slot's save still
			// exists.
			return this.retryData != "" || this.lastIndex > SaveGameHandler.RETRY_INDEX;
		}
		
		#endregion
	}
}
