/*
 * Creates, opens, loads and saves the ScriptableObject assets that the framework keeps its editor
 * and project data in. Unity's OnOpenAsset callbacks send double-clicked event or project assets
 * to ORKWindow, and menu items create each event asset type, stamped with the framework version
 * and save time, next to the Project window selection. GetAllEvents finds saved event assets by
 * type. ChangeSavedEvents and GetEventGameVariables both rebuild each found asset into a runtime
 * event: the first applies the pending add, remove and move lists from ORK.Data and writes the
 * result back, and the second collects game variable names into the caller's list. SaveORKProject
 * can first copy the project asset into the backup folder and trim surplus copies, while
 * LoadORKProject falls back from the editor asset's last project to the fixed project path and
 * creates one if neither loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEditor;
using UnityEditor.Callbacks;
using UnityEngine;
using MivoDor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Tools for creating and managing assets.
	/// </summary>
    public static class ORKAssetHelper
	{
		#region Classes
		#region CreateEvent
		/// <summary>
		/// Asset event opening.
		/// </summary>
		/// <param name="instanceID">Instance identifier</param>
		/// <param name="line">Line</param>
		[OnOpenAsset()]
		public static bool TryOpenEventAsset(int instanceID, int line)
		{
			// Unity calls every OnOpenAsset method with the instance id of the opened object, so
			// this method and TryOpenProjectAsset both run for any asset and each checks the type
			// it handles.
			UnityEngine.Object asset = EditorUtility.InstanceIDToObject(instanceID);
			
			if (asset is ORKEventAsset)
			{
				ORKWindow.Init(asset as ORKEventAsset);
				// Returning true tells Unity the open was handled, so the asset is not also opened
				// the default way.
				return true;
			}
			// False leaves the asset to other handlers or Unity's default behaviour.
			return false;
		}
		
		/// <summary>
		/// Asset project file opening.
		/// </summary>
		/// <param name="instanceID">Instance identifier.</param>
		/// <param name="line">Line.</param>
		[OnOpenAsset()]
		public static bool TryOpenProjectAsset(int instanceID, int line)
		{
			UnityEngine.Object asset = EditorUtility.InstanceIDToObject(instanceID);
			
			// Only a project asset matches here; event assets are taken by TryOpenEventAsset.
			if (asset is ORKProjectAsset)
			{
				ORKWindow.Init(asset as ORKProjectAsset);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Creating a new Game Event Asset. Called by editor.
		/// </summary>
		[MenuItem("Assets/Create/ORK Framework/Game Event")]
		public static void CreateGameEvent()
		{
			// Every Create menu method follows the same steps: make an in-memory instance, stamp
			// the version and the current local time as a culture-formatted string, then let
			// CreateAsset choose the file and write it.
			ORKGameEvent asset = ScriptableObject.CreateInstance<ORKGameEvent>();
			asset.Version = ORK.VERSION;
			asset.SaveTime = DateTime.Now.ToString();
			CreateAsset<ORKGameEvent>(asset);
		}
		
		/// <summary>
		/// Creating a new Move Event Asset. Called by editor.
		/// </summary>
		[MenuItem("Assets/Create/ORK Framework/Move Event")]
		public static void CreateMoveEvent()
		{
			ORKMoveEvent asset = ScriptableObject.CreateInstance<ORKMoveEvent>();
			asset.Version = ORK.VERSION;
			asset.SaveTime = DateTime.Now.ToString();
			CreateAsset<ORKMoveEvent>(asset);
		}
		
		/// <summary>
		/// Creating a new Battle Event Asset. Called by editor.
		/// </summary>
		[MenuItem("Assets/Create/ORK Framework/Battle Event")]
		public static void CreateBattleEvent()
		{
			ORKBattleEvent asset = ScriptableObject.CreateInstance<ORKBattleEvent>();
			asset.Version = ORK.VERSION;
			asset.SaveTime = DateTime.Now.ToString();
			CreateAsset<ORKBattleEvent>(asset);
		}
		
		/// <summary>
		/// Creating a new Battle Start Event Asset. Called by editor.
		/// </summary>
		[MenuItem("Assets/Create/ORK Framework/Battle Start Event")]
		public static void CreateBattleStartEvent()
		{
			ORKBattleStartEvent asset = ScriptableObject.CreateInstance<ORKBattleStartEvent>();
			asset.Version = ORK.VERSION;
			asset.SaveTime = DateTime.Now.ToString();
			CreateAsset<ORKBattleStartEvent>(asset);
		}

		/// <summary>
		/// Creating a new Battle End Event Asset. Called by editor.
		/// </summary>
		[MenuItem("Assets/Create/ORK Framework/Battle End Event")]
		public static void CreateBattleEndEvent()
		{
			ORKBattleEndEvent asset = ScriptableObject.CreateInstance<ORKBattleEndEvent>();
			asset.Version = ORK.VERSION;
			asset.SaveTime = DateTime.Now.ToString();
			CreateAsset<ORKBattleEndEvent>(asset);
		}
		
		/// <summary>
		/// Creating a new Phase Change Event Asset. Called by editor.
		/// </summary>
		[MenuItem("Assets/Create/ORK Framework/Phase Change Event")]
		public static void CreatePhaseChangeEvent()
		{
			ORKPhaseChangeEvent asset = ScriptableObject.CreateInstance<ORKPhaseChangeEvent>();
			asset.Version = ORK.VERSION;
			asset.SaveTime = DateTime.Now.ToString();
			CreateAsset<ORKPhaseChangeEvent>(asset);
		}
		
		/// <summary>
		/// Create a new Asset. Called by editor.
		/// </summary>
		/// <param name="asset">Asset.</param>
		public static void CreateAsset<T>(T asset) where T : ScriptableObject
		{
            // GetAssetPath is empty when nothing is selected or the selection is not an asset, and
            // then the root Assets folder is used.
            string path = AssetDatabase.GetAssetPath(Selection.activeObject);
			
            if (path == "")
			{
                path = "Assets";
			}
			else if (Path.GetExtension(path) != "")
			{
                // A selected file such as "Assets/Events/Intro.asset" has an extension, so its
                // file name "Intro.asset" is cut out to leave its folder. A selected folder such
                // as "Assets/Events" has no extension and is used as it is.
                path = path.Replace(Path.GetFileName(AssetDatabase.GetAssetPath(Selection.activeObject)), "");
			}
			
            // The file name is built from the full type name, namespace included.
            // GenerateUniqueAssetPath appends a number when that name is taken, so creating the
            // same type twice in one folder yields two files instead of overwriting.
            string assetPathAndName = AssetDatabase.GenerateUniqueAssetPath(path + "/New " + typeof(T).ToString() + ".asset");
			
            // CreateAsset binds the in-memory instance to the path. SetDirty and SaveAssets then
            // write it to disk before the new asset is focused and selected in the Project window.
            AssetDatabase.CreateAsset(asset, assetPathAndName);
			
            EditorUtility.SetDirty(asset);
			
            AssetDatabase.SaveAssets();
            EditorUtility.FocusProjectWindow();
            Selection.activeObject = asset;
		}
		#endregion
		#region Event Assets
		/// <summary>
		/// Loads the event file.
		/// </summary>
		/// <returns>The event file.</returns>
		/// <param name="path">Path.</param>
		public static ORKEventAsset LoadEventAsset(string path)
		{
			// LoadAssetAtPath returns null when nothing is at the path or the asset there is not
			// an ORKEventAsset, so callers receive null in that case.
			return (ORKEventAsset)AssetDatabase.LoadAssetAtPath(path, typeof(ORKEventAsset));
		}
		
		/// <summary>
		/// Save the Event to an Asset. Called by editor.
		/// </summary>
		/// <param name="file">The event data.</param>
		/// <param name="path">The path to save the asset.</param>
		public static T SaveEvent<T>(ORKDataFile file, string path) where T : ORKEventAsset
		{
			T asset = null;

			//save the asset
			
			if (path == "")
			{
				// With no path given, the user picks one in a save dialog limited to the project.
				// Cancelling returns an empty string.
				path = EditorUtility.SaveFilePanelInProject(
					"Save Event File", 
					"",
					"asset",
					"Please enter the name of the asset file that will be created.\n" +
					"Existing files will be replaced!");
			}
            // If the dialog was cancelled nothing is created or saved, and the method returns
            // null.
            if (path != "")
			{
				// An asset of type T already at the path is updated in place. Only when none loads
				// is a new instance created and bound to the path.
				asset = (T)AssetDatabase.LoadAssetAtPath(path, typeof(T));

                if (asset == null)
				{
                    asset = ScriptableObject.CreateInstance<T>();
				    AssetDatabase.CreateAsset(asset, path);
				}
				//set asset data
				asset.Version = ORK.VERSION;
				asset.SaveTime = DateTime.Now.ToString();

				// The version and time are stamped before the event data is stored, so all three
				// reach disk in the same save below.
				asset.SetData(file);
				
				// update
				
                AssetDatabase.Refresh();
			     
				// save asset
				
                EditorUtility.SetDirty(asset);
				
                // SaveAssets writes the dirtied asset, and the second Refresh lets the Project
                // window pick up the saved file.
                AssetDatabase.SaveAssets();
                AssetDatabase.Refresh();
			}
			return asset;
		}
		
		/// <summary>
		/// Changes the saved events for data changes.
		/// </summary>
		/// <param name="folder">Folder.</param>
		public static void ChangeSavedEvents(string folder)
		{
			// go through all game events
			
			if (ORK.Data.addList != null || ORK.Data.removeList != null || ORK.Data.moveList != null)
			{
				// This block repeats for each of the six event asset types, and only the runtime
				// event class and the data file name change. Each asset's stored data is turned
				// into a data object and loaded into a fresh runtime event. The pending changes
				// are applied in a fixed order (adds, then removes, then moves), and the event is
				// serialized back into the asset. The whole pass runs only if at least one of the
				// three lists exists.
				List<ORKGameEvent> gameEventList = GetAllEvents<ORKGameEvent>(folder);
				
				foreach (ORKGameEvent ev in gameEventList)
				{
					if (ev != null)
					{
						MivoDor.Events.GameEvent event2 = new MivoDor.Events.GameEvent();
						
						// The stored file is converted to a data object so the runtime event can
						// be edited through DataHelper rather than as raw saved data.
						event2.SetData(ev.GetData().ToDataObject());
						
						// change data
						
						if (ORK.Data.addList != null)
						{
							// Each add entry gives a data type and one int, and both are passed
							// with the event to DataHelper.DataAdded.
							foreach (KeyValuePair<ORKDataType, int> item in ORK.Data.addList)
							{
								MivoDor.DataHelper.DataAdded(event2, item.Key, item.Value);
							}
						}
						if (ORK.Data.removeList != null)
						{
							// Each remove entry carries a pair of ints, and the two are passed as
							// separate arguments to DataHelper.DataRemoved.
							foreach (KeyValuePair<ORKDataType, KeyValuePair<int, int>> item in ORK.Data.removeList)
							{
								MivoDor.DataHelper.DataRemoved(event2, item.Key, item.Value.Key, item.Value.Value);
							}
						}
						if (ORK.Data.moveList != null)
						{
							foreach (KeyValuePair<ORKDataType, DataMoveInformation> item in ORK.Data.moveList)
							{
								// Each move entry gives the direction flag and two indices, passed
								// unchanged to DataHelper.DataMoved.
								MivoDor.DataHelper.DataMoved(event2, item.Key, item.Value.down, item.Value.index, item.Value.index2);
							}
						}
						
						// apply data
						
						ev.SetData(
							event2.GetData().GetDataFile(
								"gameEvent",
								ORK.Initialized ? ORK.GameSettings.encryptData : false));
						// The asset is only marked dirty, because nothing in this method calls
						// SaveAssets. The changes reach disk when the asset database is next
						// saved. Encryption follows the game settings only once ORK is
						// initialized; otherwise the data is written unencrypted.
						EditorUtility.SetDirty(ev);
					}
				}
				
				List<ORKMoveEvent> moveEventList = GetAllEvents<ORKMoveEvent>(folder);
				
				foreach (ORKMoveEvent ev in moveEventList)
				{
					if (ev != null)
					{
						MivoDor.Events.MoveEvent event2 = new MivoDor.Events.MoveEvent();
						
						event2.SetData(ev.GetData().ToDataObject());
						
						// change data
						
						if (ORK.Data.addList != null)
						{
							foreach (KeyValuePair<ORKDataType, int> item in ORK.Data.addList)
							{
								MivoDor.DataHelper.DataAdded(event2, item.Key, item.Value);
							}
						}
						if (ORK.Data.removeList != null)
						{
							foreach (KeyValuePair<ORKDataType, KeyValuePair<int, int>> item in ORK.Data.removeList)
							{
								MivoDor.DataHelper.DataRemoved(event2, item.Key, item.Value.Key, item.Value.Value);
							}
						}
						if (ORK.Data.moveList != null)
						{
							foreach (KeyValuePair<ORKDataType, DataMoveInformation> item in ORK.Data.moveList)
							{
								MivoDor.DataHelper.DataMoved(event2, item.Key, item.Value.down, item.Value.index, item.Value.index2);
							}
						}
						
						// apply data
						
						ev.SetData(
							event2.GetData().GetDataFile(
								"gameEvent",
								ORK.Initialized ? ORK.GameSettings.encryptData : false));
						EditorUtility.SetDirty(ev);
					}
				}
				
				List<ORKBattleEvent> battleEventList = GetAllEvents<ORKBattleEvent>(folder);
				
				foreach (ORKBattleEvent ev in battleEventList)
				{
					if (ev != null)
					{
						MivoDor.Events.BattleEvent event2 = new MivoDor.Events.BattleEvent();
						
						event2.SetData(ev.GetData().ToDataObject());
						
						// change data
						
						if (ORK.Data.addList != null)
						{
							foreach (KeyValuePair<ORKDataType, int> item in ORK.Data.addList)
							{
								MivoDor.DataHelper.DataAdded(event2, item.Key, item.Value);
							}
						}
						if (ORK.Data.removeList != null)
						{
							foreach (KeyValuePair<ORKDataType, KeyValuePair<int, int>> item in ORK.Data.removeList)
							{
								MivoDor.DataHelper.DataRemoved(event2, item.Key, item.Value.Key, item.Value.Value);
							}
						}
						if (ORK.Data.moveList != null)
						{
							foreach (KeyValuePair<ORKDataType, DataMoveInformation> item in ORK.Data.moveList)
							{
								MivoDor.DataHelper.DataMoved(event2, item.Key, item.Value.down, item.Value.index, item.Value.index2);
							}
						}
						
						// apply data
						
						ev.SetData(
							event2.GetData().GetDataFile(
								"battleEvent",
								ORK.Initialized ? ORK.GameSettings.encryptData : false));
						EditorUtility.SetDirty(ev);
					}
				}
				
				List<ORKBattleStartEvent> battleStartEventList = GetAllEvents<ORKBattleStartEvent>(folder);
				
				foreach (ORKBattleStartEvent ev in battleStartEventList)
				{
					if (ev != null)
					{
						MivoDor.Events.BattleStartEvent event2 = new MivoDor.Events.BattleStartEvent();
						
						event2.SetData(ev.GetData().ToDataObject());
						
						// change data
						
						if (ORK.Data.addList != null)
						{
							foreach (KeyValuePair<ORKDataType, int> item in ORK.Data.addList)
							{
								MivoDor.DataHelper.DataAdded(event2, item.Key, item.Value);
							}
						}
						if (ORK.Data.removeList != null)
						{
							foreach (KeyValuePair<ORKDataType, KeyValuePair<int, int>> item in ORK.Data.removeList)
							{
								MivoDor.DataHelper.DataRemoved(event2, item.Key, item.Value.Key, item.Value.Value);
							}
						}
						if (ORK.Data.moveList != null)
						{
							foreach (KeyValuePair<ORKDataType, DataMoveInformation> item in ORK.Data.moveList)
							{
								MivoDor.DataHelper.DataMoved(event2, item.Key, item.Value.down, item.Value.index, item.Value.index2);
							}
						}
						
						// apply data
						
						ev.SetData(
							event2.GetData().GetDataFile(
								"battleStartEvent",
								ORK.Initialized ? ORK.GameSettings.encryptData : false));
						EditorUtility.SetDirty(ev);
					}
				}
				
				List<ORKBattleEndEvent> battleEndEventList = GetAllEvents<ORKBattleEndEvent>(folder);
				
				foreach (ORKBattleEndEvent ev in battleEndEventList)
				{
					if (ev != null)
					{
						MivoDor.Events.BattleEndEvent event2 = new MivoDor.Events.BattleEndEvent();
						
						event2.SetData(ev.GetData().ToDataObject());
						
						// change data
						
						if (ORK.Data.addList != null)
						{
							foreach (KeyValuePair<ORKDataType, int> item in ORK.Data.addList)
							{
								MivoDor.DataHelper.DataAdded(event2, item.Key, item.Value);
							}
						}
						if (ORK.Data.removeList != null)
						{
							foreach (KeyValuePair<ORKDataType, KeyValuePair<int, int>> item in ORK.Data.removeList)
							{
								MivoDor.DataHelper.DataRemoved(event2, item.Key, item.Value.Key, item.Value.Value);
							}
						}
						if (ORK.Data.moveList != null)
						{
							foreach (KeyValuePair<ORKDataType, DataMoveInformation> item in ORK.Data.moveList)
							{
								MivoDor.DataHelper.DataMoved(event2, item.Key, item.Value.down, item.Value.index, item.Value.index2);
							}
						}
						
						// apply data
						
						ev.SetData(
							event2.GetData().GetDataFile(
								"battleEndEvent",
								ORK.Initialized ? ORK.GameSettings.encryptData : false));
						EditorUtility.SetDirty(ev);
					}
				}
				
				List<ORKPhaseChangeEvent> phaseChangeEventList = GetAllEvents<ORKPhaseChangeEvent>(folder);
				
				foreach (ORKPhaseChangeEvent ev in phaseChangeEventList)
				{
					if (ev != null)
					{
						MivoDor.Events.PhaseChangeEvent event2 = new MivoDor.Events.PhaseChangeEvent();
						
						event2.SetData(ev.GetData().ToDataObject());
						
						// change data
						
						if (ORK.Data.addList != null)
						{
							foreach (KeyValuePair<ORKDataType, int> item in ORK.Data.addList)
							{
								MivoDor.DataHelper.DataAdded(event2, item.Key, item.Value);
							}
						}
						if (ORK.Data.removeList != null)
						{
							foreach (KeyValuePair<ORKDataType, KeyValuePair<int, int>> item in ORK.Data.removeList)
							{
								MivoDor.DataHelper.DataRemoved(event2, item.Key, item.Value.Key, item.Value.Value);
							}
						}
						if (ORK.Data.moveList != null)
						{
							foreach (KeyValuePair<ORKDataType, DataMoveInformation> item in ORK.Data.moveList)
							{
								MivoDor.DataHelper.DataMoved(event2, item.Key, item.Value.down, item.Value.index, item.Value.index2);
							}
						}
						
						// apply data
						
						ev.SetData(
							event2.GetData().GetDataFile(
								"phaseChangeEvent",
								ORK.Initialized ? ORK.GameSettings.encryptData : false));
						EditorUtility.SetDirty(ev);
					}
				}
			}
		}
		
		/// <summary>
		/// Gets the event game variables.
		/// </summary>
		/// <param name="list">List.</param>
		public static void GetEventGameVariables(ref List<string> list, string folder)
		{
			// go through all events
			
			List<ORKGameEvent> gameEventList = GetAllEvents<ORKGameEvent>(folder);
			
			// This follows the same type-by-type loading as ChangeSavedEvents but is read-only: no
			// data is set back and nothing is dirtied. The variable names are added to the
			// caller's list by DataSerializer.GetGameVariables, and an empty folder string
			// searches the whole project.
			foreach (ORKGameEvent ev in gameEventList)
			{
				if (ev != null)
				{
					MivoDor.Events.GameEvent event2 = new MivoDor.Events.GameEvent();
					
					event2.SetData(ev.GetData().ToDataObject());
					
					// get variables
					
					DataSerializer.GetGameVariables(event2, ref list);
				}
			}
			
			// Move events are rebuilt the same way and add to the same list as the game events
			// above.
			List<ORKMoveEvent> moveEventList = GetAllEvents<ORKMoveEvent>(folder);
			
			foreach (ORKMoveEvent ev in moveEventList)
			{
				if (ev != null)
				{
					MivoDor.Events.MoveEvent event2 = new MivoDor.Events.MoveEvent();
					
					event2.SetData(ev.GetData().ToDataObject());
					
					// get variables
					
					DataSerializer.GetGameVariables(event2, ref list);
				}
			}
			
			List<ORKBattleEvent> battleEventList = GetAllEvents<ORKBattleEvent>(folder);
			
			foreach (ORKBattleEvent ev in battleEventList)
			{
				if (ev != null)
				{
					MivoDor.Events.BattleEvent event2 = new MivoDor.Events.BattleEvent();
					
					event2.SetData(ev.GetData().ToDataObject());
					
					// get variables
					
					DataSerializer.GetGameVariables(event2, ref list);
				}
			}
			
			List<ORKBattleStartEvent> battleStartEventList = GetAllEvents<ORKBattleStartEvent>(folder);
			
			foreach (ORKBattleStartEvent ev in battleStartEventList)
			{
				if (ev != null)
				{
					MivoDor.Events.BattleStartEvent event2 = new MivoDor.Events.BattleStartEvent();
					
					event2.SetData(ev.GetData().ToDataObject());
					
					// get variables
					
					DataSerializer.GetGameVariables(event2, ref list);
				}
			}
			
			List<ORKBattleEndEvent> battleEndEventList = GetAllEvents<ORKBattleEndEvent>(folder);
			
			foreach (ORKBattleEndEvent ev in battleEndEventList)
			{
				if (ev != null)
				{
					MivoDor.Events.BattleEndEvent event2 = new MivoDor.Events.BattleEndEvent();
					
					event2.SetData(ev.GetData().ToDataObject());
					
					// get variables
					
					DataSerializer.GetGameVariables(event2, ref list);
				}
			}
			
			List<ORKPhaseChangeEvent> phaseChangeEventList = GetAllEvents<ORKPhaseChangeEvent>(folder);
			
			foreach (ORKPhaseChangeEvent ev in phaseChangeEventList)
			{
				if (ev != null)
				{
					MivoDor.Events.PhaseChangeEvent event2 = new MivoDor.Events.PhaseChangeEvent();
					
					event2.SetData(ev.GetData().ToDataObject());
					
					// get variables
					
					DataSerializer.GetGameVariables(event2, ref list);
				}
			}
		}
		
		/// <summary>
		/// Gets all Event Asset of a specific type.
		/// </summary>
		/// <returns>The all events.</returns>
		/// <param name="folder">Folder.</param>
		/// <typeparam name="T">The type of searched Event.</typeparam>
		public static List<T> GetAllEvents<T>(string folder) where T : ORKEventAsset
		{
			List<T> result = new List<T>();
			
			// The "t:" filter matches assets by class name. A folder name such as "Events" narrows
			// the search to "Assets/Events" and the folders below it, while an empty string
			// searches every asset in the project.
			string[] guids = folder != ""
				? AssetDatabase.FindAssets("t:"+typeof(T).Name, new string[] {"Assets/"+folder})
				: AssetDatabase.FindAssets("t:"+typeof(T).Name);
			
			for (int i = 0; i < guids.Length; ++i)
			{
				// Each GUID is turned into a project path and loaded as T, and anything that fails
				// to load as T is skipped instead of being added as null.
				T asset = (T)AssetDatabase.LoadAssetAtPath(AssetDatabase.GUIDToAssetPath(guids[i]), typeof(T));
				
				if (asset != null)
				{
					result.Add(asset);
				}
			}
			return result;
		}
		#endregion
		#region ORK Project
		/// <summary>
		/// Saves the ork project.
		/// </summary>
		/// <param name="saveAssetDatabase">If set to <c>true</c> save asset database.</param>
		public static void SaveORKProject(bool saveAssetDatabase)
		{
			// The current project asset is read before the backup step, which copies the file as
			// it was last saved, before this save changes it.
			ORKProjectAsset asset = ORK.Data.ProjectAsset;

			// create backup

			if (ORK.Data.ProjectAsset != null && ORK.Backups.numberOfBackups > 0)
			{
				// The asset database is refreshed when the backup directory is created, so Unity
				// knows the folder before CopyAsset writes into it.
				if (ORK.Backups.CreateBackupDirectory())
				{
					AssetDatabase.Refresh();
				}
				// Backup names come from the current tick count, so each save gets a distinct
				// numeric name that grows with time.
				AssetDatabase.CopyAsset(
					AssetDatabase.GetAssetPath(ORK.Data.ProjectAsset),
					ORK.BACKUP_PATH + DateTime.Now.Ticks.ToString() + ".asset");
		
				// delete oldest backup if exists
				
				List<string> backupList = ORK.Backups.GetBackupList();
				
				// Backups are made only when a project asset exists and numberOfBackups is above
				// zero, so a value of 0 disables them. The surplus is removed from the front of
				// GetBackupList. For example, with a limit of 3 and 5 backups listed, deleteCount
				// is 2 and entries 0 and 1 are deleted.
				if (backupList.Count > ORK.Backups.numberOfBackups)
				{
					int deleteCount = backupList.Count - ORK.Backups.numberOfBackups;
					for (int i = 0; i < deleteCount; ++i)
					{
						AssetDatabase.DeleteAsset(backupList[i]);
					}
				}
			}

			// save

			if (asset == null)
			{
				// Without a current project asset, LoadORKProject supplies one, creating it at the
				// fixed project path if needed.
				asset = LoadORKProject();
			}
			asset.Version = ORK.VERSION;
			asset.SaveTime = DateTime.Now.ToString();
			// The asset is cleared and then refilled from GetSaveData on every save, so its data
			// always matches the current save set and is not merged with older data.
			asset.ClearData();

			Dictionary<string, ORKDataFile> saveList = ORK.Data.GetSaveData(ORK.GameSettings.encryptData);
			
			foreach (KeyValuePair<string, ORKDataFile> item in saveList)
			{
				asset.AddData(item.Key, item.Value);
			}
			EditorUtility.SetDirty(asset);
			
			// Passing false leaves the asset only marked dirty, for callers that save the asset
			// database themselves.
			if (saveAssetDatabase)
			{
				AssetDatabase.SaveAssets();
                AssetDatabase.Refresh();
			}
			// Keeping the asset on ORK.Data lets the next save reuse it and take part in the
			// backup step.
			ORK.Data.ProjectAsset = asset;
		}
		
		/// <summary>
		/// Loads the ork project.
		/// </summary>
		/// <returns>The ork project.</returns>
		public static ORKProjectAsset LoadORKProject()
		{
			// Passing true makes LoadEditorAsset write a newly created editor asset to disk
			// immediately.
			ORKEditorAsset editorAsset = LoadEditorAsset(true);
			ORKProjectAsset asset = null;

			// The project last opened by the editor takes priority over the fixed project path.
			if (editorAsset.LastProject != null)
			{
				asset = editorAsset.LastProject;
			}
			else
			{
				asset = (ORKProjectAsset)AssetDatabase.LoadAssetAtPath(ORK.PROJECT_PATH, typeof(ORKProjectAsset));
			}
			
            // If neither source loads a project, a new empty one stamped with version and time is
            // created at the fixed project path and saved, so the method never returns null.
            if (asset == null)
			{
                asset = ScriptableObject.CreateInstance<ORKProjectAsset>();
				asset.Version = ORK.VERSION;
				asset.SaveTime = DateTime.Now.ToString();

				AssetDatabase.CreateAsset(asset, ORK.PROJECT_PATH);
				EditorUtility.SetDirty(asset);
				AssetDatabase.SaveAssets();
			}
			return asset;
		}
		
		/// <summary>
		/// Creates the ork project asset.
		/// </summary>
		/// <returns>The ork project asset.</returns>
		/// <param name="path">Path.</param>
		public static ORKProjectAsset CreateORKProjectAsset(string path)
		{
			// A new project asset is created and saved at the given path with no check for an
			// existing asset there.
			ORKProjectAsset asset = ScriptableObject.CreateInstance<ORKProjectAsset>();
			asset.Version = ORK.VERSION;
			asset.SaveTime = DateTime.Now.ToString();

			AssetDatabase.CreateAsset(asset, path);
			EditorUtility.SetDirty(asset);
			
			AssetDatabase.SaveAssets();
			
			return asset;
		}
		
		/// <summary>
		/// Gets the ork project backups.
		/// </summary>
		/// <returns>The ork project backups.</returns>
		public static List<ORKProjectAsset> GetORKProjectBackups()
		{
			List<ORKProjectAsset> result = new List<ORKProjectAsset>();
			
			// A missing backup folder yields an empty list.
			if (Directory.Exists(ORK.BACKUP_PATH))
			{
				// Directory.GetFiles lists every file in the folder, .meta files included, and
				// does not look in subfolders. Files that do not load as a project asset give null
				// and are skipped.
				string[] list = Directory.GetFiles(ORK.BACKUP_PATH);
				
				for (int i = 0; i < list.Length; ++i)
				{
					ORKProjectAsset asset = (ORKProjectAsset)AssetDatabase.LoadAssetAtPath(list[i], typeof(ORKProjectAsset));
					
					if (asset != null)
					{
						result.Add(asset);
					}
				}
			}
			return result;
		}
		#endregion
		#region Editor Asset
		/// <summary>
		/// Loads the editor asset.
		/// </summary>
		/// <returns>The editor asset.</returns>
		public static ORKEditorAsset LoadEditorAsset(bool saveAssetDatabase)
		{
			// If no editor asset exists at the fixed editor path, one is created, so the method
			// never returns null.
			ORKEditorAsset asset = (ORKEditorAsset)AssetDatabase.LoadAssetAtPath(ORK.EDITOR_PATH, typeof (ORKEditorAsset));
			
			if (asset == null)
			{
				asset = ScriptableObject.CreateInstance<ORKEditorAsset>();
				AssetDatabase.CreateAsset(asset, ORK.EDITOR_PATH);
				EditorUtility.SetDirty(asset);
				// With false, the new asset is only marked dirty and reaches disk at the next
				// asset database save.
				if (saveAssetDatabase)
				{
					AssetDatabase.SaveAssets();
				}
			}
			return asset;
		}
		
		/// <summary>
		/// Saves the editor asset.
		/// </summary>
		/// <param name="asset">Asset.</param>
		public static void SaveEditorAsset(ORKEditorAsset asset)
		{
			// A null asset is ignored; otherwise it is dirtied, saved and the database refreshed.
			if (asset != null)
			{
				EditorUtility.SetDirty(asset);
				AssetDatabase.SaveAssets();
				AssetDatabase.Refresh();
			}
		}
		#endregion
		#region Common
		/// <summary>
		/// Gets all prefabs.
		/// </summary>
		/// <returns>The all prefabs.</returns>
		public static List<GameObject> GetAllPrefabs()
		{
			List<GameObject> result = new List<GameObject>();
			
			// Prefabs are found by scanning the file system under the Assets folder, all
			// subfolders included, rather than through the asset database.
			string[] paths = Directory.GetFiles(Application.dataPath, "*.prefab", SearchOption.AllDirectories);
			
			for (int i = 0; i < paths.Length; ++i)
			{
				// Windows paths from GetFiles use backslashes while Application.dataPath uses
				// forward slashes, so the separators are unified before the prefix comparison.
				paths[i] = paths[i].Replace("\\", "/");
				if (paths[i].StartsWith(Application.dataPath))
				{
					// LoadAssetAtPath needs project-relative paths, so an absolute path such as
					// "C:/Proj/Assets/UI/Button.prefab" becomes "Assets/UI/Button.prefab".
					paths[i] = paths[i].Replace(Application.dataPath, "Assets");
				}
				// A prefab that does not load as a GameObject gives null and is left out of the
				// result.
				GameObject prefab = (GameObject)AssetDatabase.LoadAssetAtPath(paths[i], typeof(GameObject));
				
				if (prefab != null)
				{
					result.Add(prefab);
				}
			}
			return result;
		}
		#endregion
		#endregion
	}
}
