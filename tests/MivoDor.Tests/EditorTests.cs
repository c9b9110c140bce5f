/*
 * Runs the editor code against a headless host and checks its effect on ORK's data, on saved
 * assets and on backups. Each test gets its own temp folder, which serves as both the working
 * directory and the asset root, with a freshly loaded copy of the project saved at
 * ORK.PROJECT_PATH. Windows and wizards are opened by calling their non-public Init through
 * reflection. A test presses a button with Host.PressButton, then calls OnGUI so the window reacts
 * to the press. Dispose undoes the constructor's global changes: the working directory, the asset
 * root and the host state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using MivoDor.Behaviours;
using MivoDor.Editor;
using MivoDor.Events;
using MivoDor.Events.Steps;
using UnityEditor;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	public partial class EditorTests : IDisposable
	{
		/// <summary>
		/// Kept so that Dispose can restore the working directory the constructor changes.
		/// </summary>
		private readonly string previousDirectory = Directory.GetCurrentDirectory();

		/// <summary>
		/// Each test class instance gets a uniquely named folder, so assets written by one test are
		/// never seen by another.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "MivoDor.EditorTests." + Guid.NewGuid().ToString("N"));

		public EditorTests()
		{
			Host.Reset();
			// the game is static: the tests share one ORK, created as the game creates it (playing)
			ORK.Initialize(Program.LoadProject(Program.FindData()));
			// The host is switched out of playing only after ORK is initialized, so the windows
			// and inspectors below run in edit mode.
			Host.SetPlaying(false);
			Directory.CreateDirectory(this.folder);
			// The working directory and the asset root both point at the temp folder, so relative
			// paths such as "Assets/Other.asset" resolve inside it.
			Directory.SetCurrentDirectory(this.folder);
			AssetDatabase.Root = this.folder;
			// A second copy of the project is written here. Saves, backups and Reload then act on
			// this file, not on the data ORK was built from.
			AssetDatabase.CreateAsset(Program.LoadProject(Program.FindData()), ORK.PROJECT_PATH);
		}

		public void Dispose()
		{
			// The working directory is moved back first, so the temp folder is no longer current
			// when it is deleted recursively below.
			Directory.SetCurrentDirectory(this.previousDirectory);
			AssetDatabase.Root = null;
			Host.Reset();
			Directory.Delete(this.folder, true);
		}

		private static ORKEditorWindow OpenWindow()
		{
			// Init is static, non-public and parameterless, so it is looked up with an empty type
			// list and invoked with no target. Instance then returns the window.
			typeof(ORKWindow).GetMethod("Init", BindingFlags.Static | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(null, null);
			return ORKWindow.Instance();
		}

		private static ORKProjectAsset Reload(string folder)
		{
			// This changes the global asset root. Tests that load assets afterwards set it again
			// themselves.
			AssetDatabase.Root = folder;
			return AssetDatabase.LoadAssetAtPath<ORKProjectAsset>(ORK.PROJECT_PATH);
		}

		[Fact]
		public void EveryTabOfEverySectionDrawsAndASavedEditReadsBackWithABackup()
		{
			ORKEditorWindow window = EditorTests.OpenWindow();
			Assert.Equal(3, ORK.Items.Count);
			// Every tab of every section is selected and drawn once, and each draw must leave that
			// exact tab as CurrentTab.
			for(int s = 0; s < window.Sections.Length; s++)
			{
				window.section = s;
				for(int t = 0; t < window.Sections[s].TABS.Length; t++)
				{
					window.Sections[s].SetIndex(t);
					window.OnGUI();
					Assert.Same(window.Sections[s].TABS[t], window.CurrentTab);
				}
			}

			window.EditSetting(ORKDataType.Item, 1);
			Assert.IsType<ItemsTab>(window.CurrentTab);
			window.OnGUI();
			// The edit goes straight into ORK's data for the entry the tab shows, item 1, before
			// the project is saved.
			ORK.Items.Get(window.CurrentTab.index).inventorySpace = 2.5f;
			ORKAssetHelper.SaveORKProject(true);

			ORKProjectAsset saved = EditorTests.Reload(this.folder);
			Assert.NotSame(ORK.Data.ProjectAsset, saved);
			// ORK is rebuilt from the reloaded asset, so 2.5 and the unchanged name "Ether" must
			// come from the saved file.
			ORK.Initialize(saved);
			Assert.Equal(2.5f, ORK.Items.Get(1).inventorySpace);
			Assert.Equal("Ether", ORK.Items.GetName(1));

			// the backup holds the project as it was before the save
			List<ORKProjectAsset> backups = ORKAssetHelper.GetORKProjectBackups();
			// A single save writes exactly one backup, and that backup still has item 1's earlier
			// space of 1.0.
			Assert.Single(backups);
			ORK.Initialize(backups[0]);
			Assert.Equal(1.0f, ORK.Items.Get(1).inventorySpace);
		}

		[Fact]
		public void OpeningAnotherProjectAssetSwitchesTheWindowAndIsRememberedAsTheLastProject()
		{
			ORKEditorWindow window = EditorTests.OpenWindow();
			window.OnGUI();
			ORKProjectAsset other = ScriptableObject.CreateInstance<ORKProjectAsset>();
			// The other asset is empty, so once the window switches to it ORK has 0 items.
			AssetDatabase.CreateAsset(other, "Assets/Other.asset");

			// The press only takes effect when the other asset's inspector is drawn. The next
			// window draw must keep the same window instance.
			Host.PressButton("Open Project");
			UnityEditor.Editor.CreateEditor(other).OnInspectorGUI();
			window.OnGUI();
			Assert.Same(window, ORKWindow.Instance());
			Assert.Same(other, ORK.Data.ProjectAsset);
			Assert.Equal(0, ORK.Items.Count);

			AssetDatabase.Root = this.folder;
			// LoadORKProject now returns the last opened project, found at "Assets/Other.asset".
			Assert.Equal("Assets/Other.asset", AssetDatabase.GetAssetPath(ORKAssetHelper.LoadORKProject()));
		}

		[Fact]
		public void LoadingAProjectWithNoAssetPickedKeepsTheLoadedProject()
		{
			ORKEditorWindow window = EditorTests.OpenWindow();
			window.section = 0;
			window.Sections[0].SetIndex(0);
			window.OnGUI();
			ORKProjectAsset loaded = ORK.Data.ProjectAsset;

			// The window is drawn twice after "Load Project" with no asset picked, and the loaded
			// project must still be the same object.
			Host.PressButton("Load Other Project");
			window.OnGUI();
			Host.PressButton("Load Project");
			window.OnGUI();
			window.OnGUI();
			Assert.Same(loaded, ORK.Data.ProjectAsset);
		}

		[Fact]
		public void AddAndCopyStopAtTheEditionLimitAndTheLastEntryCantBeRemoved()
		{
			ORKEditorWindow window = EditorTests.OpenWindow();
			int limit = window.Security.GetLimit(ORKDataType.Item);
			// The item limit is 10. The project starts with 3 items, so the loop below adds 7.
			Assert.Equal(10, limit);
			window.EditSetting(ORKDataType.Item, 0);
			while(ORK.Items.Count < limit)
			{
				int count = ORK.Items.Count;
				// Add and Copy alternate by count parity, with 3 items giving Copy and 4 giving
				// Add. Either way the count rises by one and the new last entry, at the old count,
				// is selected.
				Host.PressButton(ORK.Items.Count % 2 == 0 ? "Add" : "Copy");
				window.OnGUI();
				Assert.Equal(count + 1, ORK.Items.Count);
				Assert.Equal(count, window.CurrentTab.index);
			}
			// At the limit, both Add and Copy leave the count unchanged.
			Host.PressButton("Add");
			window.OnGUI();
			Host.PressButton("Copy");
			window.OnGUI();
			Assert.Equal(limit, ORK.Items.Count);

			window.EditSetting(ORKDataType.Language, 0);
			Assert.Equal(1, ORK.Languages.Count);
			// With only one language, Remove leaves it in place.
			Host.PressButton("Remove");
			window.OnGUI();
			Assert.Equal(1, ORK.Languages.Count);
		}

		[Fact]
		public void SavingKeepsOnlyTheNewestBackups()
		{
			EditorTests.OpenWindow();
			// With two backups kept, three saves drop the first save's backup and leave the two
			// newest.
			ORK.Backups.numberOfBackups = 2;
			ORKAssetHelper.SaveORKProject(true);
			List<string> first = ORK.Backups.GetBackupList();
			ORKAssetHelper.SaveORKProject(true);
			ORKAssetHelper.SaveORKProject(true);
			List<string> backups = ORK.Backups.GetBackupList();
			Assert.Equal(2, backups.Count);
			Assert.DoesNotContain(first[0], backups);
			Assert.Equal(2, ORKAssetHelper.GetORKProjectBackups().Count);

			// With zero backups kept, a save neither writes a backup nor removes one, so the list
			// stays as it was.
			ORK.Backups.numberOfBackups = 0;
			ORKAssetHelper.SaveORKProject(true);
			Assert.Equal(backups, ORK.Backups.GetBackupList());
		}

		[Fact]
		public void RemovingAnEntryAndSavingThroughTheSavePanelUpdatesTheSavedEvents()
		{
			ORKEditorWindow window = EditorTests.OpenWindow();
			GameEvent gameEvent = new GameEvent();
			// The event's steps refer to items 1 and 2, so removing item 1 below must update them.
			gameEvent.step = new BaseEventStep[] { new IsCastingItemStep { itemID = 1 }, new IsCastingItemStep { itemID = 2 } };
			ORKAssetHelper.SaveEvent<ORKGameEvent>(gameEvent.GetData().GetDataFile("gameEvent", false), "Assets/Events/Cast.asset");

			window.EditSetting(ORKDataType.Item, 1);
			Host.PressButton("Remove");
			window.OnGUI();
			Assert.Equal(2, ORK.Items.Count);
			// Removing item 1 moves "Antidote" from index 2 to index 1.
			Assert.Equal("Antidote", ORK.Items.GetName(1));

			Host.PressButton("Save Project");
			window.OnGUI();
			// The save goes through the save panel and is confirmed with "Ok".
			Host.PressButton("Ok");
			window.OnGUI();

			AssetDatabase.Root = this.folder;
			gameEvent = new GameEvent();
			gameEvent.SetData(ORKAssetHelper.LoadEventAsset("Assets/Events/Cast.asset").GetData().ToDataObject());
			// In the saved event, itemID 1 reads back as 0 and itemID 2 reads back as 1.
			Assert.Equal(0, ((IsCastingItemStep)gameEvent.step[0]).itemID);
			Assert.Equal(1, ((IsCastingItemStep)gameEvent.step[1]).itemID);
			ORK.Initialize(AssetDatabase.LoadAssetAtPath<ORKProjectAsset>(ORK.PROJECT_PATH));
			Assert.Equal(2, ORK.Items.Count);
			// After this save no data is reported as changed, and exactly one backup exists.
			Assert.False(ProjectSaveHandler.DataChanged());
			Assert.Single(ORKAssetHelper.GetORKProjectBackups());
		}

		[Fact]
		public void ANewEventGetsAStepAndTheSaveButtonWritesItToAnAssetThatReadsBack()
		{
			ORKEditorWindow window = EditorTests.OpenWindow();
			// The Events section is found by its name in SECTIONS.
			window.section = Array.IndexOf(ORKEditorWindow.SECTIONS, "Events");
			Host.PressButton("New Game Event");
			window.OnGUI();
			EventsTab tab = Assert.IsType<EventsTab>(window.CurrentTab);
			Assert.NotNull(tab.AddNode(new CommentStep { comment = "x" }));
			window.OnGUI();

			// a new event has no file yet: the save panel gives it one
			Host.PressButton("Save Event");
			window.OnGUI();
			// A new event without a file is saved under the default "Assets/New File.asset".
			ORKGameEvent asset = AssetDatabase.LoadAssetAtPath<ORKGameEvent>("Assets/New File.asset");
			Assert.NotNull(asset);

			// opened again, edited and saved to the same file
			Assert.True(ORKAssetHelper.TryOpenEventAsset(asset.GetInstanceID(), 0));
			tab.AddNode(new CommentStep { comment = "y" });
			Host.PressButton("Save Event");
			window.OnGUI();
			Assert.False(File.Exists(Path.Combine(this.folder, "Assets/New File 1.asset")));

			AssetDatabase.Root = this.folder;
			GameEvent gameEvent = new GameEvent();
			gameEvent.SetData(ORKAssetHelper.LoadEventAsset("Assets/New File.asset").GetData().ToDataObject());
			Assert.Equal(2, gameEvent.step.Length);
			Assert.Equal("x", Assert.IsType<CommentStep>(gameEvent.step[0]).comment);
			Assert.Equal("y", Assert.IsType<CommentStep>(gameEvent.step[1]).comment);
		}

		[Fact]
		public void EveryInspectorDrawsTheObjectItInspects()
		{
			ORK.Initialize(ORKAssetHelper.LoadORKProject());
			int count = 0;
			// Every type in the inspectors' assembly that has a CustomEditor attribute is checked,
			// and 36 are expected.
			foreach(Type inspector in typeof(BaseInspector).Assembly.GetTypes())
			{
				CustomEditor attribute = inspector.GetCustomAttribute<CustomEditor>();
				if(attribute == null)
				{
					continue;
				}
				// an inspector of an abstract type draws any of its types
				Type type = attribute.inspectedType;
				if(type.IsAbstract)
				{
					// The first non-abstract type in that assembly that derives from the abstract
					// type is used.
					type = Array.Find(type.Assembly.GetTypes(), t => type.IsAssignableFrom(t) && !t.IsAbstract);
				}
				// Component types need a GameObject to be added to; all other types are created as
				// ScriptableObjects.
				UnityEngine.Object target = typeof(Component).IsAssignableFrom(type) ?
					(UnityEngine.Object)new GameObject(type.Name).AddComponent(type) : ScriptableObject.CreateInstance(type);
				// The inspector type is passed only when the inspected type is abstract. Otherwise
				// CreateEditor has to find the inspector from the target alone.
				UnityEditor.Editor editor = UnityEditor.Editor.CreateEditor(target,
					attribute.inspectedType.IsAbstract ? inspector : null);
				Assert.IsType(inspector, editor);
				editor.OnInspectorGUI();
				count++;
			}
			Assert.Equal(36, count);
		}

		private static void Inspect(UnityEngine.Object target)
		{
			UnityEditor.Editor.CreateEditor(target).OnInspectorGUI();
		}

		[Fact]
		public void InspectorsGiveSceneObjectsTheNextFreeIDOfTheirTypeAndResetRenumbersThem()
		{
			ORK.Initialize(ORKAssetHelper.LoadORKProject());
			SpawnPoint first = new GameObject("A").AddComponent<SpawnPoint>();
			first.sceneID = 0;
			SpawnPoint second = new GameObject("B").AddComponent<SpawnPoint>();
			second.sceneID = 5;
			SpawnPoint added = new GameObject("C").AddComponent<SpawnPoint>();
			BattleComponent battle = new GameObject("D").AddComponent<BattleComponent>();
			// With spawn point IDs 0 and 5 in the scene, the new spawn point gets 6, one above the
			// highest. The battle component, a different type, gets 0.
			EditorTests.Inspect(added);
			EditorTests.Inspect(battle);
			Assert.Equal(6, added.sceneID);
			Assert.Equal(0, battle.sceneID);

			// After the press, the next inspector draw renumbers the spawn points 0, 1, 2 in order
			// and leaves the battle component's ID alone.
			Host.PressButton("Reset All IDs");
			EditorTests.Inspect(added);
			Assert.Equal(new int[] { 0, 1, 2 }, new int[] { first.sceneID, second.sceneID, added.sceneID });
			Assert.Equal(0, battle.sceneID);

			// boxes share their content by box ID: a new box gets its own
			ItemCollector box = new GameObject("E").AddComponent<ItemCollector>();
			box.collectionType = CollectionType.Box;
			box.useBoxID = true;
			EditorTests.Inspect(box);
			ItemCollector other = new GameObject("F").AddComponent<ItemCollector>();
			other.collectionType = CollectionType.Box;
			other.useBoxID = true;
			EditorTests.Inspect(other);
			// The first box gets a non-empty ID, and the second box gets a different one.
			Assert.NotEqual("", box.boxID);
			Assert.NotEqual(box.boxID, other.boxID);
		}

		[Fact]
		public void TheDamageZoneInspectorLimitsTheVolumeOfTheClipPlayedWithoutASoundType()
		{
			ORK.Initialize(ORKAssetHelper.LoadORKProject());
			DamageZone zone = new GameObject("Zone").AddComponent<DamageZone>();
			zone.playSound = true;
			EditorTests.Inspect(zone);
			// A volume of 2 set on the clip is clamped to 1 on the next inspector draw.
			zone.sound.volume = 2;
			EditorTests.Inspect(zone);
			Assert.Equal(1, zone.sound.volume);
		}

		[Fact]
		public void TheEventInteractionInspectorOpensItsEventInTheEditorWindow()
		{
			ORK.Initialize(ORKAssetHelper.LoadORKProject());
			GameEvent gameEvent = new GameEvent();
			gameEvent.step = new BaseEventStep[] { new CommentStep { comment = "x" } };
			EventInteraction interaction = new GameObject("Event").AddComponent<EventInteraction>();
			interaction.eventAsset = ORKAssetHelper.SaveEvent<ORKGameEvent>(
				gameEvent.GetData().GetDataFile("gameEvent", false), "Assets/Events/Talk.asset");
			UnityEditor.Editor inspector = UnityEditor.Editor.CreateEditor(interaction);
			inspector.OnInspectorGUI();
			// Drawing the inspector finds the event asset the interaction refers to.
			Assert.True(interaction.EventFound);

			// "Edit Event" opens the window on an EventsTab. The step added there is saved back to
			// Talk.asset, which then holds 2 steps.
			Host.PressButton("Edit Event");
			inspector.OnInspectorGUI();
			ORKEditorWindow window = ORKWindow.Instance();
			EventsTab tab = Assert.IsType<EventsTab>(window.CurrentTab);
			tab.AddNode(new CommentStep { comment = "y" });
			Host.PressButton("Save Event");
			window.OnGUI();

			AssetDatabase.Root = this.folder;
			gameEvent = new GameEvent();
			gameEvent.SetData(ORKAssetHelper.LoadEventAsset("Assets/Events/Talk.asset").GetData().ToDataObject());
			Assert.Equal(2, gameEvent.step.Length);
		}

		private static void Wizard(ORKSceneWizard wizard, string press)
		{
			Host.PressButton(press);
			// The wizard's OnGUI is non-public, so it is invoked by reflection right after the
			// button press.
			typeof(ORKSceneWizard).GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wizard, null);
		}

		[Fact]
		public void TheSceneWizardCreatesTheGameStarterOfTheProjectBattlesSpawnPointsAndComponents()
		{
			typeof(ORKSceneWizard).GetMethod("Init", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
			ORKSceneWizard wizard = ORKSceneWizard.Instance();
			FieldInfo mode = typeof(ORKSceneWizard).GetField("mode", BindingFlags.Instance | BindingFlags.NonPublic);
			// Each wizard mode from 0 to 11 is drawn once with no button pressed.
			for(int i = 0; i <= 11; i++)
			{
				mode.SetValue(wizard, i);
				EditorTests.Wizard(wizard, null);
			}

			// without a project asset the game starter can't be added
			mode.SetValue(wizard, 4);
			EditorTests.Wizard(wizard, "Add Game Starter");
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<GameStarter>());
			EditorTests.Wizard(wizard, "Cancel");

			EditorTests.Wizard(wizard, "Add Game Starter");
			// Pressing the button again leaves the wizard in mode 4 until the quickTest field is
			// set.
			Assert.Equal(4, mode.GetValue(wizard));
			typeof(ORKSceneWizard).GetField("quickTest", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(wizard, true);
			EditorTests.Wizard(wizard, "Add Game Starter");
			// The starter refers to the asset at ORK.PROJECT_PATH, starts the game, and its
			// GameObject becomes the selection.
			GameStarter starter = Assert.Single(UnityEngine.Object.FindObjectsOfType<GameStarter>());
			Assert.Equal(ORK.PROJECT_PATH, AssetDatabase.GetAssetPath(starter.project));
			Assert.True(starter.startGame);
			Assert.Same(starter.gameObject, Selection.activeObject);

			EditorTests.Wizard(wizard, "Create Object");
			EditorTests.Wizard(wizard, "Battle");
			EditorTests.Wizard(wizard, "Phase Battle");
			// A phase battle is created that starts on the action key and has a trigger sphere
			// collider.
			BattleComponent battle = Assert.Single(UnityEngine.Object.FindObjectsOfType<BattleComponent>());
			Assert.Equal(BattleSystemType.Phase, battle.battleType);
			Assert.Equal(EventStartType.ActionKey, battle.startType);
			Assert.True(battle.GetComponent<SphereCollider>().isTrigger);

			for(int i = 0; i < 2; i++)
			{
				EditorTests.Wizard(wizard, "Create Object");
				EditorTests.Wizard(wizard, "Spawn Point");
			}
			SpawnPoint[] spawnPoints = UnityEngine.Object.FindObjectsOfType<SpawnPoint>();
			// The two spawn points created through the wizard get scene IDs 0 and 1.
			Assert.Equal(new int[] { 0, 1 }, Array.ConvertAll(spawnPoints, p => p.sceneID));

			// components are added to the selected game objects only
			Selection.objects = new UnityEngine.Object[0];
			EditorTests.Wizard(wizard, "Add Component");
			EditorTests.Wizard(wizard, "Save Point");
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<SavePoint>());
			GameObject chest = new GameObject("Chest");
			Selection.objects = new UnityEngine.Object[] { chest };
			EditorTests.Wizard(wizard, "Save Point");
			Assert.NotNull(chest.GetComponent<SavePoint>());
		}

		[Fact]
		public void TheExecutionOrderHelperRunsTheCollisionCameraAfterTheDefaultScripts()
		{
			// Running the helper's static constructor sets the script execution orders, and the
			// collision camera's script is expected at 1100.
			RuntimeHelpers.RunClassConstructor(typeof(ORKScriptExecutionOrderHelper).TypeHandle);
			MonoScript script = Array.Find(MonoImporter.GetAllRuntimeMonoScripts(), m => m.GetClass() == typeof(CollisionCamera));
			Assert.Equal(1100, MonoImporter.GetExecutionOrder(script));
		}
	}
}
