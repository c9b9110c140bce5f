/*
 * Before ORK project data is saved, lists how the data about to be saved differs from the loaded
 * data. It then lets the user choose whether events, prefabs and build scenes that point at data
 * by index are rewritten for entries that were added, removed or moved. The constructor builds the
 * save data and the change list, and Init must run before ShowGUI because it fills typeChanges and
 * restores the options remembered in the editor asset. ShowGUI is called on each GUI pass and
 * returns true once Cancel or Save was pressed. Save runs SaveData, which applies the chosen
 * updates, saves the project, clears the pending change lists in ORK.Data and stores the options
 * back in the asset. Prefab and scene updates go through DataHelper for each component type whose
 * data types appear in typeChanges.
 */
using MivoDor.Behaviours;
using System;
using System.Collections.Generic;
using UnityEditor;
using UnityEditor.SceneManagement;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MivoDor.Editor
{
    public class ProjectSaveHandler
    {
        /// <summary>
        /// Save data built once in the constructor, using the encryptData game setting, and
        /// compared against the loaded data.
        /// </summary>
        private Dictionary<string, ORKDataFile> fileList;

        /// <summary>
        /// Readable difference lines shown at the top of the dialog; HasChanges is true when there
        /// is at least one.
        /// </summary>
        private List<string> changes;

        /// <summary>
        /// Data types with pending index changes, each listed once because every add checks
        /// Contains first. It is null until Init runs, and the GUI and update methods read it.
        /// </summary>
        private List<ORKDataType> typeChanges;

        /// <summary>
        /// Set by either button; once true it stays true, and ShowGUI returns it so the caller can
        /// close the dialog.
        /// </summary>
        private bool close = false;

        /// <summary>
        /// These four options start with defaults, are overwritten from the editor asset in Init
        /// and are written back in SaveData.
        /// </summary>
        private bool updateEvents = true;

        private string eventUpdateFolder = "";

        private bool updatePrefabs = false;

        private bool updateScenes = false;

        /// <summary>
        /// One flag per entry of EditorBuildSettings.scenes, matched by index; ShowGUI resizes it
        /// when the build list length changes.
        /// </summary>
        private bool[] sceneUpdate = new bool[0];

        private Vector2 scroll = Vector2.zero;

        private Vector2 sceneScroll = Vector2.zero;

        public bool HasChanges
        {
            get
            {
                return this.changes.Count > 0;
            }
        }

        /// <summary>
        /// The change list is fixed at construction, so data edited after this handler is created
        /// is not shown or compared.
        /// </summary>
        public ProjectSaveHandler()
        {
            this.fileList = ORK.Data.GetSaveData(ORK.GameSettings.encryptData);
            this.changes = ORK.Data.GetFileDifferences(ORK.Data.GetLoadData(), this.fileList);
        }

        /// <summary>
        /// Collects the data types affected by the pending add, remove and move lists in ORK.Data
        /// and loads the saved dialog options.
        /// </summary>
        public void Init()
        {
            this.typeChanges = new List<ORKDataType>();
            // From addList only Language entries are recorded, while removeList and moveList
            // contribute every key they hold.
            if (ORK.Data.addList != null)
            {
                foreach (KeyValuePair<ORKDataType, int> current in ORK.Data.addList)
                {
                    if (current.Key == ORKDataType.Language && !this.typeChanges.Contains(current.Key))
                    {
                        this.typeChanges.Add(current.Key);
                    }
                }
            }
            if (ORK.Data.removeList != null)
            {
                foreach (KeyValuePair<ORKDataType, KeyValuePair<int, int>> current2 in ORK.Data.removeList)
                {
                    if (!this.typeChanges.Contains(current2.Key))
                    {
                        this.typeChanges.Add(current2.Key);
                    }
                }
            }
            if (ORK.Data.moveList != null)
            {
                foreach (KeyValuePair<ORKDataType, DataMoveInformation> current3 in ORK.Data.moveList)
                {
                    if (!this.typeChanges.Contains(current3.Key))
                    {
                        this.typeChanges.Add(current3.Key);
                    }
                }
            }

            // Restores the choices last stored by SaveData, so the dialog reopens with the same
            // toggles and scene selection.
            ORKEditorAsset asset = ORKAssetHelper.LoadEditorAsset(true);
            this.updateEvents = asset.UpdateEvents;
            this.eventUpdateFolder = asset.EventUpdateFolder;
            this.updatePrefabs = asset.UpdatePrefabs;
            this.updateScenes = asset.UpdateScenes;
            // This array may not match the current build scene count; ShowGUI adjusts its length
            // before the scene toggles are drawn.
            this.sceneUpdate = asset.SceneUpdate;
        }

        /// <summary>
        /// Static check usable without an instance; it rebuilds the save data on every call, so it
        /// does the same comparison work as the constructor.
        /// </summary>
        public static bool DataChanged()
        {
            return ORK.Data.GetFileDifferences(ORK.Data.GetLoadData(), ORK.Data.GetSaveData(ORK.GameSettings.encryptData)).Count > 0;
        }

        /// <summary>
        /// Draws the confirmation dialog: the change list, the update options and the Cancel and
        /// Save buttons. Returns true once either button was pressed.
        /// </summary>
        public bool ShowGUI(ORKEditorWindow window)
        {
            EditorGUILayout.BeginVertical(EditorContent.Instance.BoxSlimStyle);
            EditorGUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            EditorGUILayout.BeginVertical();
            ORKEditor.BoldLabel("The following data will change:");
            EditorGUILayout.Separator();
            scroll = EditorGUILayout.BeginScrollView(scroll, ORKEditor.W_EXPAND);
            for (int i = 0; i < changes.Count; i++)
            {
                ORKEditor.Label(changes[i]);
            }
            EditorGUILayout.EndScrollView();
            EditorGUILayout.Separator();
            EditorGUILayout.Separator();

            EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);
            // Update options appear only while ORK.Data holds pending add, remove or move lists;
            // otherwise each section just states that no update is needed.
            if (ORK.Data.addList != null || ORK.Data.removeList != null || ORK.Data.moveList != null)
            {
                ORKEditor.BoldLabel("Update Events");
                ORKEditor.Label("Update all event files found in this Unity project.\nUpdating can be optionally limited to a defined folder in the Assets path.");
                this.updateEvents = EditorGUILayout.Toggle("Update Events", this.updateEvents);
                if (this.updateEvents)
                {
                    this.eventUpdateFolder = EditorGUILayout.TextField("Folder (in Assets)", this.eventUpdateFolder);
                }
                // Prefab and scene options are offered only when typeChanges holds a type some
                // component can reference, as listed in IsUpdatePrefabsAndScenes.
                if (IsUpdatePrefabsAndScenes())
                {
                    EditorGUILayout.Separator();

                    ORKEditor.BoldLabel("Update Prefabs");
                    ORKEditor.Label("Update all prefabs in your project.");
                    this.updatePrefabs = EditorGUILayout.Toggle("Update Prefabs", this.updatePrefabs);

                    EditorGUILayout.Separator();

                    ORKEditor.BoldLabel("Update Scenes");
                    ORKEditor.Label("Update all scenes added to the Unity build settings.");
                    this.updateScenes = EditorGUILayout.Toggle("Update Scenes", this.updateScenes);
                    if (this.updateScenes)
                    {
                        ORKEditor.BoldLabel("Warning:\nThis will close the currently opened scene.\nUnsaved data will be lost!");
                        // Keeps existing flags by index and defaults new slots to true. Example:
                        // stored [true, false] with four build scenes becomes [true, false, true,
                        // true]; with one build scene it becomes [true].
                        if (this.sceneUpdate.Length != EditorBuildSettings.scenes.Length)
                        {
                            bool[] oldScenes = sceneUpdate;
                            this.sceneUpdate = new bool[EditorBuildSettings.scenes.Length];
                            for (int i = 0; i < sceneUpdate.Length; i++)
                            {
                                if (i < oldScenes.Length)
                                {
                                    sceneUpdate[i] = oldScenes[i];
                                }
                                else
                                {
                                    sceneUpdate[i] = true;
                                }
                            }
                        }
                        EditorGUILayout.BeginHorizontal();
                        // Select All and Select None set every flag, including those of disabled
                        // build scenes that get no toggle below.
                        if (ORKEditor.Button("Select All"))
                        {
                            for (int i = 0; i < this.sceneUpdate.Length; i++)
                            {
                                this.sceneUpdate[i] = true;
                            }
                        }
                        if (ORKEditor.Button("Select None"))
                        {
                            for (int i = 0; i < this.sceneUpdate.Length; i++)
                            {
                                this.sceneUpdate[i] = false;
                            }
                        }
                        EditorGUILayout.EndHorizontal();
                        this.sceneScroll = EditorGUILayout.BeginScrollView(this.sceneScroll, ORKEditor.W_EXPAND);
                        // Only enabled build scenes get a toggle; a disabled scene keeps its
                        // stored flag, and UpdateScenes still reads that flag.
                        for (int i = 0; i < EditorBuildSettings.scenes.Length; i++)
                        {
                            if (EditorBuildSettings.scenes[i].enabled)
                            {
                                this.sceneUpdate[i] = EditorGUILayout.ToggleLeft(EditorBuildSettings.scenes[i].path, this.sceneUpdate[i]);
                            }
                        }
                        EditorGUILayout.EndScrollView();
                    }
                }
                else
                {
                    EditorGUILayout.Separator();
                    ORKEditor.BoldLabel("Update Prefabs");
                    ORKEditor.Label("No update to prefabs required.");

                    EditorGUILayout.Separator();
                    ORKEditor.BoldLabel("Update Scenes");
                    ORKEditor.Label("No update to scenes required.");
                }
            }
            else
            {
                ORKEditor.BoldLabel("Update Events");
                ORKEditor.Label("No update to events required.");

                EditorGUILayout.Separator();
                ORKEditor.BoldLabel("Update Prefabs");
                ORKEditor.Label("No update to prefabs required.");

                EditorGUILayout.Separator();
                ORKEditor.BoldLabel("Update Scenes");
                ORKEditor.Label("No update to scenes required.");
            }
            EditorGUILayout.EndVertical();

            EditorGUILayout.EndVertical();
            GUILayout.FlexibleSpace();
            EditorGUILayout.EndHorizontal();

            GUILayout.FlexibleSpace();
            EditorGUILayout.BeginHorizontal();
            // Naming each button and focusing it on click moves keyboard focus onto the button,
            // away from the folder text field.
            GUI.SetNextControlName("Cancel");
            if (ORKEditor.Button(EditorContent.Instance.CancelContent))
            {
                GUI.FocusControl("Cancel");
                //close project saving config (without any saving) if cancel
                this.close = true;
            }
            GUI.SetNextControlName("Save");
            if (ORKEditor.Button(EditorContent.Instance.ConfirmContent))
            {
                GUI.FocusControl("Save");
                //close project saving config
                this.close = true;
                // close is set before saving, so the dialog is reported as finished once SaveData
                // returns.
                SaveData(window);
            }
            EditorGUILayout.EndHorizontal();
            EditorGUILayout.EndVertical();

            return this.close;
        }

        /// <summary>
        /// Applies the selected updates, saves the project and remembers the options. Asset editing
        /// is batched between StartAssetEditing and StopAssetEditing. The finally block ends the
        /// batch even if a step throws; otherwise the AssetDatabase would stay paused.
        /// </summary>
        private void SaveData(ORKEditorWindow window)
        {
            AssetDatabase.StartAssetEditing();
            try
            {

            // The editor's own event is updated before the project-wide event files are changed
            // below.
            window.UpdateEditorEvent();

            //check for updates
            if (ORK.Data.addList != null || ORK.Data.removeList != null || ORK.Data.moveList != null)
            {
                // Scenes are updated first, then event files, then prefabs, and each step only
                // runs when its option is on.
                if (this.IsUpdatePrefabsAndScenes())
                {
                    if (this.updateScenes)
                    {
                        this.UpdateScenes();
                    }
                }
                if (this.updateEvents)
                {
                    //update all events
                    ORKAssetHelper.ChangeSavedEvents(this.eventUpdateFolder);
                }
                if (this.IsUpdatePrefabsAndScenes())
                {
                    if (updatePrefabs)
                    {
                        this.UpdatePrefabs();
                    }
                }
            }
            // save project
            window.Security.SaveProject(false);

            // define next check
            window.checkBackups = true;

            //variables updated
            EditorVariables.Instance.UpdateSettings();

            // Clearing happens only after every update above, because UpdateComponents reads these
            // lists; later saves therefore start with no pending index changes.
            ORK.Data.addList = null;
            ORK.Data.removeList = null;
            ORK.Data.moveList = null;

            //save asset settings
            ORKEditorAsset asset = ORKAssetHelper.LoadEditorAsset(false);
            EditorVariables.Instance.SaveVariables(asset);
            asset.UpdateEvents = this.updateEvents;
            asset.EventUpdateFolder = this.eventUpdateFolder;
            asset.UpdatePrefabs = this.updatePrefabs;
            asset.UpdateScenes = this.updateScenes;
            asset.SceneUpdate = this.sceneUpdate;
            EditorUtility.SetDirty(asset);
            }
            finally
            {
                AssetDatabase.StopAssetEditing();
            }
            // Saving and refreshing run after StopAssetEditing so the batched asset changes are
            // written and reimported.
            AssetDatabase.SaveAssets();
            AssetDatabase.Refresh();

            // update battle settings
            ORK.Battle.SetSettings();
        }

        /// <summary>
        /// True when typeChanges holds any of these 20 types. They are exactly the types tested by
        /// the component blocks in UpdatePrefabs and UpdateScene, so a true result means at least
        /// one block will run.
        /// </summary>
        private bool IsUpdatePrefabsAndScenes()
        {
            return this.typeChanges.Contains(ORKDataType.Language)
                || this.typeChanges.Contains(ORKDataType.Combatant)
                || this.typeChanges.Contains(ORKDataType.CombatSpriteSet)
                || this.typeChanges.Contains(ORKDataType.Areas)
                || this.typeChanges.Contains(ORKDataType.CameraPositions)
                || this.typeChanges.Contains(ORKDataType.SceneObject)
                || this.typeChanges.Contains(ORKDataType.Ability)
                || this.typeChanges.Contains(ORKDataType.Item)
                || this.typeChanges.Contains(ORKDataType.Weapon)
                || this.typeChanges.Contains(ORKDataType.Armor)
                || this.typeChanges.Contains(ORKDataType.MusicClips)
                || this.typeChanges.Contains(ORKDataType.Shops)
                || this.typeChanges.Contains(ORKDataType.EquipmentParts)
                || this.typeChanges.Contains(ORKDataType.Battle)
                || this.typeChanges.Contains(ORKDataType.AbilityType)
                || this.typeChanges.Contains(ORKDataType.StatusValue)
                || this.typeChanges.Contains(ORKDataType.Quest)
                || this.typeChanges.Contains(ORKDataType.QuestTask)
                || this.typeChanges.Contains(ORKDataType.Layer)
                || this.typeChanges.Contains(ORKDataType.BattleGridId);
        }

        /// <summary>
        /// Walks every prefab in the project and, for each component type whose data types changed,
        /// updates all matching components on the prefab and its children, inactive ones included.
        /// A failure on one prefab is logged and the loop moves on to the next; the outer catch
        /// covers a failure while gathering the prefab list.
        /// </summary>
        private void UpdatePrefabs()
        {
            try
            {
                List<GameObject> allPrefabs = ORKAssetHelper.GetAllPrefabs();
                for (int i = 0; i < allPrefabs.Count; i++)
                {
                    try
                    {
                        if (allPrefabs[i] != null)
                        {
                            bool save = false;
                            Component[] components;

                            // add combatant
                            if (this.typeChanges.Contains(ORKDataType.Combatant)
                                || this.typeChanges.Contains(ORKDataType.CombatSpriteSet))
                            {
                                // GetComponentsInChildren with true also returns components on
                                // inactive child objects.
                                components = allPrefabs[i].GetComponentsInChildren<AddCombatant>(true);
                                this.UpdateComponents(components);
                                save = true;
                            }

                            // area
                            if (this.typeChanges.Contains(ORKDataType.Areas))
                            {
                                components = allPrefabs[i].GetComponentsInChildren<AreaComponent>(true);
                                this.UpdateComponents(components);
                                save = true;
                            }

                            // camera event
                            if (this.typeChanges.Contains(ORKDataType.CameraPositions))
                            {
                                components = allPrefabs[i].GetComponentsInChildren<CameraEvent>(true);
                                this.UpdateComponents(components);
                                save = true;
                            }

                            // scene object component
                            if (this.typeChanges.Contains(ORKDataType.SceneObject)
                                || this.typeChanges.Contains(ORKDataType.Language)
                                || this.typeChanges.Contains(ORKDataType.Layer))
                            {
                                components = allPrefabs[i].GetComponentsInChildren<SceneObjectComponent>(true);
                                this.UpdateComponents(components);
                                save = true;
                            }

                            // item collect
                            if (this.typeChanges.Contains(ORKDataType.Ability)
                                || this.typeChanges.Contains(ORKDataType.Item)
                                || this.typeChanges.Contains(ORKDataType.Weapon)
                                || this.typeChanges.Contains(ORKDataType.Armor)
                                || this.typeChanges.Contains(ORKDataType.Combatant)
                                || this.typeChanges.Contains(ORKDataType.StatusValue)
                                || this.typeChanges.Contains(ORKDataType.Quest)
                                || this.typeChanges.Contains(ORKDataType.QuestTask)
                                || this.typeChanges.Contains(ORKDataType.Layer))
                            {
                                components = allPrefabs[i].GetComponentsInChildren<ItemCollector>(true);
                                this.UpdateComponents(components);
                                save = true;
                            }

                            // music player
                            if (this.typeChanges.Contains(ORKDataType.MusicClips)
                                || this.typeChanges.Contains(ORKDataType.StatusValue)
                                || this.typeChanges.Contains(ORKDataType.Ability)
                                || this.typeChanges.Contains(ORKDataType.Item)
                                || this.typeChanges.Contains(ORKDataType.Weapon)
                                || this.typeChanges.Contains(ORKDataType.Armor)
                                || this.typeChanges.Contains(ORKDataType.Quest)
                                || this.typeChanges.Contains(ORKDataType.QuestTask)
                                || this.typeChanges.Contains(ORKDataType.Layer))
                            {
                                components = allPrefabs[i].GetComponentsInChildren<MusicPlayer>(true);
                                this.UpdateComponents(components);
                                save = true;
                            }

                            // shop interaction
                            if (this.typeChanges.Contains(ORKDataType.Shops)
                                || this.typeChanges.Contains(ORKDataType.Combatant)
                                || this.typeChanges.Contains(ORKDataType.Ability)
                                || this.typeChanges.Contains(ORKDataType.Item)
                                || this.typeChanges.Contains(ORKDataType.Weapon)
                                || this.typeChanges.Contains(ORKDataType.Armor)
                                || this.typeChanges.Contains(ORKDataType.Quest)
                                || this.typeChanges.Contains(ORKDataType.QuestTask)
                                || this.typeChanges.Contains(ORKDataType.StatusValue)
                                || this.typeChanges.Contains(ORKDataType.Layer))
                            {
                                components = allPrefabs[i].GetComponentsInChildren<ShopInteraction>(true);
                                this.UpdateComponents(components);
                                save = true;
                            }

                            // event interaction
                            if (this.typeChanges.Contains(ORKDataType.StatusValue)
                                || this.typeChanges.Contains(ORKDataType.Ability)
                                || this.typeChanges.Contains(ORKDataType.Item)
                                || this.typeChanges.Contains(ORKDataType.Weapon)
                                || this.typeChanges.Contains(ORKDataType.Armor)
                                || this.typeChanges.Contains(ORKDataType.Quest)
                                || this.typeChanges.Contains(ORKDataType.QuestTask)
                                || this.typeChanges.Contains(ORKDataType.Layer))
                            {
                                // Event Interaction
                                components = allPrefabs[i].GetComponentsInChildren<EventInteraction>(true);
                                // These four component types share one condition, so they are
                                // always updated together.
                                this.UpdateComponents(components);
                                // Save Point
                                components = allPrefabs[i].GetComponentsInChildren<SavePoint>(true);
                                this.UpdateComponents(components);
                                // Scene Changer
                                components = allPrefabs[i].GetComponentsInChildren<SceneChanger>(true);
                                this.UpdateComponents(components);
                                // Variable Event
                                components = allPrefabs[i].GetComponentsInChildren<VariableEvent>(true);
                                this.UpdateComponents(components);
                                save = true;
                            }

                            // equipment viewer
                            if (this.typeChanges.Contains(ORKDataType.EquipmentParts)
                                || this.typeChanges.Contains(ORKDataType.Layer))
                            {
                                components = allPrefabs[i].GetComponentsInChildren<EquipmentViewer>(true);
                                this.UpdateComponents(components);
                                save = true;
                            }

                            // battle component, random battle area
                            if (this.typeChanges.Contains(ORKDataType.Combatant)
                                || this.typeChanges.Contains(ORKDataType.CombatSpriteSet)
                                || this.typeChanges.Contains(ORKDataType.Quest)
                                || this.typeChanges.Contains(ORKDataType.QuestTask)
                                || this.typeChanges.Contains(ORKDataType.Battle)
                                || this.typeChanges.Contains(ORKDataType.Layer))
                            {
                                // BattleComponent, CombatantSpawner and RandomBattleArea share one
                                // condition and are updated together.
                                components = allPrefabs[i].GetComponentsInChildren<BattleComponent>(true);
                                this.UpdateComponents(components);
                                components = allPrefabs[i].GetComponentsInChildren<CombatantSpawner>(true);
                                this.UpdateComponents(components);
                                components = allPrefabs[i].GetComponentsInChildren<RandomBattleArea>(true);
                                this.UpdateComponents(components);
                                save = true;
                            }

                            //damage dealer
                            if (this.typeChanges.Contains(ORKDataType.AbilityType)
                                || this.typeChanges.Contains(ORKDataType.Ability)
                                || this.typeChanges.Contains(ORKDataType.Combatant)
                                || this.typeChanges.Contains(ORKDataType.CombatSpriteSet))
                            {
                                components = allPrefabs[i].GetComponentsInChildren<DamageDealer>(true);
                                this.UpdateComponents(components);
                                save = true;
                            }

                            // real time battle area
                            if (this.typeChanges.Contains(ORKDataType.Layer))
                            {
                                components = allPrefabs[i].GetComponentsInChildren<RealTimeBattleArea>(true);
                                this.UpdateComponents(components);
                                save = true;
                            }

                            // battle grid component, battle grid cell component
                            if (this.typeChanges.Contains(ORKDataType.BattleGridId))
                            {
                                components = allPrefabs[i].GetComponentsInChildren<BattleGridComponent>(true);
                                this.UpdateComponents(components);
                                components = allPrefabs[i].GetComponentsInChildren<BattleGridCellComponent>(true);
                                this.UpdateComponents(components);
                                save = true;
                            }

                            //save changes if required
                            if (save)
                            {
                                // The prefab root is marked dirty as well as each updated
                                // component, so Unity writes the prefab when assets are saved.
                                EditorUtility.SetDirty(allPrefabs[i]);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The message names the prefab when the entry still exists; otherwise it
                        // falls back to a general warning.
                        if (allPrefabs[i] != null)
                        {
                            Debug.LogWarning("Something happened while updating " + allPrefabs[i] + ", this prefab maybe wasn't updated successfully.\n" 
                                + ex.Message + "\n" + ex.StackTrace);
                        }
                        else
                        {
                            Debug.LogWarning("Something happened while updating prefabs, some prefabs maybe aren't updated successfully.\n"
                                + ex.Message + "\n" + ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogWarning(ex.Message + ":\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// For each non-null component, applies every pending add first, then every remove, then
        /// every move, and marks the component dirty. A null list is skipped, so only the kinds of
        /// change that exist are applied.
        /// </summary>
        private void UpdateComponents(Component[] objects)
        {
            if (objects != null)
            {
                for (int c = 0; c < objects.Length; c++)
                {
                    if (objects[c] != null)
                    {
                        // add events
                        if (ORK.Data.addList != null)
                        {
                            foreach (KeyValuePair<ORKDataType, int> pair in ORK.Data.addList)
                            {
                                DataHelper.DataAdded<Component>(objects[c], pair.Key, pair.Value);
                            }
                        }
                        // remove events
                        if (ORK.Data.removeList != null)
                        {
                            foreach (KeyValuePair<ORKDataType, KeyValuePair<int, int>> pair in ORK.Data.removeList)
                            {
                                // A remove entry passes the data type and the two ints held in its
                                // KeyValuePair.
                                DataHelper.DataRemoved<Component>(objects[c], pair.Key, pair.Value.Key, pair.Value.Value);
                            }
                        }
                        // move events
                        if (ORK.Data.moveList != null)
                        {
                            foreach (KeyValuePair<ORKDataType, DataMoveInformation> pair in ORK.Data.moveList)
                            {
                                // A move entry passes its direction flag and both indices from
                                // DataMoveInformation.
                                DataHelper.DataMoved<Component>(objects[c], pair.Key, pair.Value.down, pair.Value.index, pair.Value.index2);
                            }
                        }

                        //set dirty
                        EditorUtility.SetDirty(objects[c]);
                    }
                }
            }
        }

        /// <summary>
        /// Opens each selected build scene in turn and updates it. Afterwards it reopens the scene
        /// that was active before, so the user ends up back where they started, though unsaved
        /// changes in that scene are lost.
        /// </summary>
        private void UpdateScenes()
        {
            // The path is read before any scene is opened, because each OpenScene below replaces
            // the active scene.
            string activeScene = SceneManager.GetActiveScene().path;
            for (int i = 0; i < EditorBuildSettings.scenes.Length; i++)
            {
                // sceneUpdate is indexed in parallel with the build scene list, and entries with
                // an empty path are skipped.
                if (this.sceneUpdate[i] && EditorBuildSettings.scenes[i].path != "")
                {
                    this.UpdateScene(EditorBuildSettings.scenes[i].path);
                }
            }
            EditorSceneManager.OpenScene(activeScene, OpenSceneMode.Single);
        }

        /// <summary>
        /// Opens one scene, replacing the current one, and updates every affected component type in
        /// it. The scene is saved only if at least one block ran; any exception is logged with the
        /// scene name.
        /// </summary>
        private void UpdateScene(string path)
        {
            try
            {
                Scene scene = EditorSceneManager.OpenScene(path);

                // Reduces the path to the bare file name for the warning message; for example
                // "Assets/Scenes/Town.unity" becomes "Town". A failure in OpenScene is reported
                // with the full path, since trimming happens after it.
                path = path.Substring(path.LastIndexOf("/") + 1);
                path = path.Substring(0, path.LastIndexOf("."));

                bool save = false;

                // add combatant
                if (this.typeChanges.Contains(ORKDataType.Combatant)
                    || this.typeChanges.Contains(ORKDataType.CombatSpriteSet))
                {
                    // The same data-type-to-component mapping as UpdatePrefabs, applied here to
                    // the objects of the open scene.
                    this.UpdateComponents(typeof(AddCombatant));
                    save = true;
                }

                // area
                if (this.typeChanges.Contains(ORKDataType.Areas))
                {
                    this.UpdateComponents(typeof(AreaComponent));
                    save = true;
                }

                // camera event
                if (this.typeChanges.Contains(ORKDataType.CameraPositions))
                {
                    this.UpdateComponents(typeof(CameraEvent));
                    save = true;
                }

                // scene object component
                if (this.typeChanges.Contains(ORKDataType.SceneObject)
                    || this.typeChanges.Contains(ORKDataType.Language)
                    || this.typeChanges.Contains(ORKDataType.Layer))
                {
                    this.UpdateComponents(typeof(SceneObjectComponent));
                    save = true;
                }

                // item collect
                if (this.typeChanges.Contains(ORKDataType.Ability)
                    || this.typeChanges.Contains(ORKDataType.Item)
                    || this.typeChanges.Contains(ORKDataType.Weapon)
                    || this.typeChanges.Contains(ORKDataType.Armor)
                    || this.typeChanges.Contains(ORKDataType.Combatant)
                    || this.typeChanges.Contains(ORKDataType.StatusValue)
                    || this.typeChanges.Contains(ORKDataType.Quest)
                    || this.typeChanges.Contains(ORKDataType.QuestTask)
                    || this.typeChanges.Contains(ORKDataType.Layer))
                {
                    this.UpdateComponents(typeof(ItemCollector));
                    save = true;
                }

                // music player
                if (this.typeChanges.Contains(ORKDataType.MusicClips)
                    || this.typeChanges.Contains(ORKDataType.StatusValue)
                    || this.typeChanges.Contains(ORKDataType.Ability)
                    || this.typeChanges.Contains(ORKDataType.Item)
                    || this.typeChanges.Contains(ORKDataType.Weapon)
                    || this.typeChanges.Contains(ORKDataType.Armor)
                    || this.typeChanges.Contains(ORKDataType.Quest)
                    || this.typeChanges.Contains(ORKDataType.QuestTask)
                    || this.typeChanges.Contains(ORKDataType.Layer))
                {
                    this.UpdateComponents(typeof(MusicPlayer));
                    save = true;
                }

                // shop interaction
                if (this.typeChanges.Contains(ORKDataType.Shops)
                    || this.typeChanges.Contains(ORKDataType.Combatant)
                    || this.typeChanges.Contains(ORKDataType.Ability)
                    || this.typeChanges.Contains(ORKDataType.Item)
                    || this.typeChanges.Contains(ORKDataType.Weapon)
                    || this.typeChanges.Contains(ORKDataType.Armor)
                    || this.typeChanges.Contains(ORKDataType.Quest)
                    || this.typeChanges.Contains(ORKDataType.QuestTask)
                    || this.typeChanges.Contains(ORKDataType.StatusValue)
                    || this.typeChanges.Contains(ORKDataType.Layer))
                {
                    this.UpdateComponents(typeof(ShopInteraction));
                    save = true;
                }

                // event interaction
                if (this.typeChanges.Contains(ORKDataType.StatusValue)
                    || this.typeChanges.Contains(ORKDataType.Ability)
                    || this.typeChanges.Contains(ORKDataType.Item)
                    || this.typeChanges.Contains(ORKDataType.Weapon)
                    || this.typeChanges.Contains(ORKDataType.Armor)
                    || this.typeChanges.Contains(ORKDataType.Quest)
                    || this.typeChanges.Contains(ORKDataType.QuestTask)
                    || this.typeChanges.Contains(ORKDataType.Layer))
                {
                    // Event Interaction
                    this.UpdateComponents(typeof(EventInteraction));
                    // Save Point
                    this.UpdateComponents(typeof(SavePoint));
                    // Scene Changer
                    this.UpdateComponents(typeof(SceneChanger));
                    // Variable Event
                    this.UpdateComponents(typeof(VariableEvent));
                    save = true;
                }

                // equipment viewer
                if (this.typeChanges.Contains(ORKDataType.EquipmentParts)
                    || this.typeChanges.Contains(ORKDataType.Layer))
                {
                    this.UpdateComponents(typeof(EquipmentViewer));
                    save = true;
                }

                // battle component, random battle area
                if (this.typeChanges.Contains(ORKDataType.Combatant)
                    || this.typeChanges.Contains(ORKDataType.CombatSpriteSet)
                    || this.typeChanges.Contains(ORKDataType.Quest)
                    || this.typeChanges.Contains(ORKDataType.QuestTask)
                    || this.typeChanges.Contains(ORKDataType.Battle)
                    || this.typeChanges.Contains(ORKDataType.Layer))
                {
                    this.UpdateComponents(typeof(BattleComponent));
                    this.UpdateComponents(typeof(CombatantSpawner));
                    this.UpdateComponents(typeof(RandomBattleArea));
                    save = true;
                }

                //damage dealer
                if (this.typeChanges.Contains(ORKDataType.AbilityType)
                    || this.typeChanges.Contains(ORKDataType.Ability)
                    || this.typeChanges.Contains(ORKDataType.Combatant)
                    || this.typeChanges.Contains(ORKDataType.CombatSpriteSet))
                {
                    this.UpdateComponents(typeof(DamageDealer));
                    save = true;
                }

                // real time battle area
                if (this.typeChanges.Contains(ORKDataType.Layer))
                {
                    this.UpdateComponents(typeof(RealTimeBattleArea));
                    save = true;
                }

                // battle grid component, battle grid cell component
                if (this.typeChanges.Contains(ORKDataType.BattleGridId))
                {
                    this.UpdateComponents(typeof(BattleGridComponent));
                    this.UpdateComponents(typeof(BattleGridCellComponent));
                    save = true;
                }

                //save Scene if required
                if (save)
                {
                    // The scene is marked dirty before saving so the component changes are written
                    // to disk.
                    EditorSceneManager.MarkSceneDirty(scene);
                    EditorSceneManager.SaveScene(scene);
                }
            }
            catch (Exception ex)
            {
                Debug.LogWarning("Something happened while updating scene " + path 
                    + ", this scene maybe wasn't updated successfully.\n" 
                    + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// FindObjectsOfType returns only active objects in the loaded scene, unlike the prefab
        /// path, which includes inactive children. The exact GetType check skips objects of derived
        /// types, so only components whose class is exactly the given type are updated. Objects are
        /// not marked dirty one by one here; UpdateScene marks the whole scene dirty instead.
        /// </summary>
        private void UpdateComponents(Type type)
        {
            UnityEngine.Object[] list = UnityEngine.Object.FindObjectsOfType(type);
            if (list != null)
            {
                for (int c = 0; c < list.Length; c++)
                {
                    if (list[c] != null
                        && list[c].GetType() == type)
                    {
                        // add events
                        if (ORK.Data.addList != null)
                        {
                            foreach (KeyValuePair<ORKDataType, int> pair in ORK.Data.addList)
                            {
                                // Adds, removes and moves are applied in the same order as in the
                                // Component overload above.
                                DataHelper.DataAdded<UnityEngine.Object>(list[c], pair.Key, pair.Value);
                            }
                        }
                        // remove events
                        if (ORK.Data.removeList != null)
                        {
                            foreach (KeyValuePair<ORKDataType, KeyValuePair<int, int>> pair in ORK.Data.removeList)
                            {
                                DataHelper.DataRemoved<UnityEngine.Object>(list[c], pair.Key, pair.Value.Key, pair.Value.Value);
                            }
                        }
                        // move events
                        if (ORK.Data.moveList != null)
                        {
                            foreach (KeyValuePair<ORKDataType, DataMoveInformation> pair in ORK.Data.moveList)
                            {
                                DataHelper.DataMoved<UnityEngine.Object>(list[c], pair.Key, pair.Value.down, pair.Value.index, pair.Value.index2);
                            }
                        }
                    }
                }
            }
        }
    }
}
