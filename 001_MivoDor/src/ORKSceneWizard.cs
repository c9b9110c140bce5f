/*
 * An editor window that places preconfigured ORK scene objects and components, creates camera
 * positions from a scene camera, and adds a game starter. An integer mode acts as a small state
 * machine: mode 0 is the main menu, 1 lists objects to create, 2 adds components to the current
 * selection, 3 builds a camera position, 4 sets up a game starter, and 5 to 11 are submenus that
 * pick a battle system type or an area variant. Each button does its work in the same OnGUI pass
 * and sets the mode, which takes effect on the next repaint. The private Create helpers build the
 * object, register it for undo and return the new component so the caller can set its battle type.
 */
using UnityEngine;
using UnityEditor;
using System;
using System.Collections.Generic;

using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

/// <summary>
/// ORK scene wizard.
/// </summary>
public class ORKSceneWizard : EditorWindow
{
	/// <summary>
	/// The one open wizard window, set by Init and cleared in OnDestroy so that Instance() reopens
	/// the window after it has been closed.
	/// </summary>
	private static ORKSceneWizard instance = null;

	/// <summary>
	/// One scroll position shared by every mode, so it carries over when the user switches between
	/// menus.
	/// </summary>
	private Vector2 scrollView = Vector2.zero;

	/// <summary>
	/// Rebuilt on every OnGUI call from the current skin's button style, with the text aligned
	/// left.
	/// </summary>
	private GUIStyle buttonStyle;

	/// <summary>
	/// create mode
	/// </summary>
	private int mode = 0;

	/// <summary>
	/// The project asset chosen for a new game starter. It is filled when mode 4 opens and cleared
	/// on cancel or after the starter is created.
	/// </summary>
	private ORKProjectAsset projectAsset;

	/// <summary>
	/// Camera position options. They are reset to false each time the camera position menu opens
	/// and then copied into the new camera position.
	/// </summary>
	private bool cpLocal = false;
	private bool cpRotOff = false;
	private bool cpLook = false;


	/// <summary>
	/// Copied into the game starter's startGame field. Unlike the project asset, it is not reset
	/// between uses.
	/// </summary>
	private bool quickTest = false;

	//gizmos
	private Texture2D area;
	private Texture2D battle;
	private Texture2D battleGrid;
	private Texture2D blockCombatantSpawn;
	private Texture2D cameraBorder;
	private Texture2D cameraEvent;
	private Texture2D combatant;
	private Texture2D damageDealer;
	private Texture2D damageZone;
	private Texture2D equipmentViewer;
	private Texture2D gameEvent;
	private Texture2D gameStarter;
	private Texture2D interactionController;
	private Texture2D itemCollector;
	private Texture2D musicPlayer;
	private Texture2D objectVariables;
	private Texture2D placeOnGround;
	private Texture2D savePoint;
	private Texture2D sceneChanger;
	private Texture2D shopEvent;
	private Texture2D spawnPoint;
	private Texture2D variableEvent;
	private Texture2D sceneObject;
	private Texture2D randomBattleArea;
	private Texture2D levelZone;

	/// <summary>
	/// In Unity menu item syntax, % is Ctrl (Cmd on macOS) and &amp; is Alt, so the window also
	/// opens with Ctrl/Cmd+Alt+W.
	/// </summary>
	[MenuItem("Window/ORK Scene Wizard %&w")]
	static void Init()
	{
		// Initializes ORK with the project loaded by the asset helper before the window is shown.
		ORK.Initialize(ORKAssetHelper.LoadORKProject());

		// The first argument false makes the window dockable rather than a utility window, and the
		// last true gives it focus. GetWindow reuses an open window of this type if one exists.
		instance = EditorWindow.GetWindow<ORKSceneWizard>(false, "ORK Scene Wizard", true);
		instance.minSize = new Vector2(100, 100);
		instance.Show();
	}

	/// <summary>
	/// Returns the open wizard, or opens it through Init if the static reference is null.
	/// </summary>
	public static ORKSceneWizard Instance()
	{
		if (instance == null)
		{
			Init();
		}
		return instance;
	}

	void OnEnable()
	{
		// Loads the button icons. LoadAssetAtPath returns null for a missing file, and a
		// GUIContent with a null image shows only its text.
		this.area = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/Area.psd", typeof(Texture2D));
		this.battle = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/Battle.psd", typeof(Texture2D));
		this.battleGrid = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/BattleGrid.psd", typeof(Texture2D));
		this.blockCombatantSpawn = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/BlockCombatantSpawn.psd", typeof(Texture2D));
		this.cameraBorder = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/CameraBorder.psd", typeof(Texture2D));
		this.cameraEvent = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/CameraEvent.psd", typeof(Texture2D));
		this.combatant = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/Combatant.psd", typeof(Texture2D));
		this.damageDealer = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/DamageDealer.psd", typeof(Texture2D));
		this.damageZone = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/DamageZone.psd", typeof(Texture2D));
		this.equipmentViewer = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/EquipmentViewer.psd", typeof(Texture2D));
		this.gameEvent = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/GameEvent.psd", typeof(Texture2D));
		this.gameStarter = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/GameStarter.psd", typeof(Texture2D));
		this.interactionController = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/InteractionController.psd", typeof(Texture2D));
		this.itemCollector = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/ItemCollector.psd", typeof(Texture2D));
		this.musicPlayer = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/MusicPlayer.psd", typeof(Texture2D));
		this.objectVariables = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/ObjectVariables.psd", typeof(Texture2D));
		this.placeOnGround = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/PlaceOnGround.psd", typeof(Texture2D));
		this.savePoint = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/SavePoint.psd", typeof(Texture2D));
		this.sceneChanger = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/SceneChanger.psd", typeof(Texture2D));
		this.shopEvent = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/ShopEvent.psd", typeof(Texture2D));
		this.spawnPoint = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/SpawnPoint.psd", typeof(Texture2D));
		this.variableEvent = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/VariableEvent.psd", typeof(Texture2D));
		this.sceneObject = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/SceneObject.psd", typeof(Texture2D));
		this.randomBattleArea = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/RandomBattleArea.psd", typeof(Texture2D));
		this.levelZone = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Gizmos/LevelZone.psd", typeof(Texture2D));
	}

	void OnDestroy()
	{
		// Clears the static reference so that a later Instance() call does not return the
		// destroyed window.
		instance = null;
	}

	void OnGUI()
	{
		// Re-initializes ORK whenever it reports itself as not instantiated, so the calls made by
		// the menus below run against a loaded project.
		if (!ORK.Instantiated)
		{
			ORK.Initialize(ORKAssetHelper.LoadORKProject());
		}


		// GUI.skin may only be read inside OnGUI, which is why the style is created here rather
		// than in OnEnable.
		this.buttonStyle = new GUIStyle(GUI.skin.button);
		this.buttonStyle.alignment = TextAnchor.MiddleLeft;

		// Every branch of this chain calls BeginScrollView exactly once, and the call is matched
		// by the single EndScrollView after the chain. A new mode must follow the same pattern, or
		// the layout's begin and end calls will not pair up.
		if (this.mode == 0)
		{
			scrollView = EditorGUILayout.BeginScrollView(scrollView);
			if (GUILayout.Button("Create Object", this.buttonStyle))
			{
				this.mode = 1;
			}
			if (GUILayout.Button("Add Component", this.buttonStyle))
			{
				this.mode = 2;
			}
			// Resets the three camera position toggles so that each session in mode 3 starts with
			// them all off.
			if (GUILayout.Button("Create Camera Position", this.buttonStyle))
			{
				this.cpLocal = false;
				this.cpRotOff = false;
				this.cpLook = false;
				this.mode = 3;
			}
			if (GUILayout.Button(new GUIContent("Add Game Starter", this.gameStarter), this.buttonStyle))
			{
				// Preloads the current ORK project asset into the game starter field. The user can
				// still replace it in mode 4.
				this.projectAsset = ORKAssetHelper.LoadORKProject();
				this.mode = 4;
			}
		}
		else if (this.mode == 1)
		{
			// Each submenu starts with a Cancel button that returns to the main menu. The rest of
			// the menu is still drawn in this pass.
			if (GUILayout.Button("Cancel", this.buttonStyle))
			{
				this.mode = 0;
			}
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Create Object");
			scrollView = EditorGUILayout.BeginScrollView(scrollView);
			if (GUILayout.Button(new GUIContent("Spawn Point", this.spawnPoint), this.buttonStyle))
			{
				// The helper builds and names the object. The wizard then registers it for undo,
				// so the creation can be undone as one step.
				SpawnPoint sp = SceneObjectHelper.Create<SpawnPoint>("Spawn Point");
				Undo.RegisterCreatedObjectUndo(sp.gameObject, "Created Spawn Point");
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Scene Changer", this.sceneChanger), this.buttonStyle))
			{
				SceneChanger sc = SceneObjectHelper.Create<SceneChanger>("Scene Changer");
				// A 2.5 radius sphere trigger on layer 2 gives the scene changer its interaction
				// range. It starts on the action key.
				SphereCollider col = sc.gameObject.AddComponent<SphereCollider>();
				col.radius = 2.5f;
				col.isTrigger = true;
				sc.gameObject.layer = 2;
				sc.startType = EventStartType.ActionKey;
				Undo.RegisterCreatedObjectUndo(sc.gameObject, "Created Scene Changer");
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Item Collector", this.itemCollector), this.buttonStyle))
			{
				// The item collector is set to start on click.
				ItemCollector ic = SceneObjectHelper.Create<ItemCollector>("Item Collector");
				ic.startType = EventStartType.OnClick;
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Music Player", this.musicPlayer), this.buttonStyle))
			{
				MusicPlayer music = SceneObjectHelper.Create<MusicPlayer>("Music Player");
				// Music players start on enter.
				music.startType = EventStartType.OnEnter;
				Undo.RegisterCreatedObjectUndo(music.gameObject, "Created Music Player");
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Area", this.area), this.buttonStyle))
			{
				// Built directly rather than through SceneObjectHelper.Create. The object is
				// placed, given an auto-named area component and a radius 5 sphere trigger, then
				// registered for undo and selected.
				GameObject go = new GameObject("Area");
				SceneObjectHelper.PlaceObject(go.transform);
				go.AddComponent<AreaComponent>().SetAutoName();
				SphereCollider col = go.AddComponent<SphereCollider>();
				col.radius = 5;
				col.isTrigger = true;
				go.layer = 2;
				Undo.RegisterCreatedObjectUndo(go, "Created Area");
				this.mode = 0;
				Selection.objects = new UnityEngine.Object[] { go };
			}
			if (GUILayout.Button(new GUIContent("Camera Event", this.cameraEvent), this.buttonStyle))
			{
				GameObject go = new GameObject("Camera Event");
				SceneObjectHelper.PlaceObject(go.transform);
				// Same layout as Area: a radius 5 sphere trigger on layer 2, with no auto-naming.
				go.AddComponent<CameraEvent>();
				SphereCollider col = go.AddComponent<SphereCollider>();
				col.radius = 5;
				col.isTrigger = true;
				go.layer = 2;
				Undo.RegisterCreatedObjectUndo(go.gameObject, "Created Camera Event");
				this.mode = 0;
				Selection.objects = new UnityEngine.Object[] { go };
			}
			if (GUILayout.Button(new GUIContent("Battle", this.battle), this.buttonStyle))
			{
				// Battle, Random Battle Area, Real Time Battle Area, both combatant spawners,
				// Level Zone and Interaction Controller open submenus (modes 5 to 11) where the
				// variant is chosen.
				this.mode = 5;
			}
			if (GUILayout.Button(new GUIContent("Random Battle Area", this.randomBattleArea), this.buttonStyle))
			{
				this.mode = 6;
			}
			if (GUILayout.Button(new GUIContent("Real Time Battle Area", this.battle), this.buttonStyle))
			{
				this.mode = 9;
			}
			if (GUILayout.Button(new GUIContent("Battle Grid", this.battleGrid), this.buttonStyle))
			{
				GameObject go = new GameObject("Battle Grid");
				SceneObjectHelper.PlaceObject(go.transform);
				// The battle grid gets no collider and keeps its default layer.
				go.AddComponent<BattleGridComponent>();
				Undo.RegisterCreatedObjectUndo(go, "Created Battle Grid");
				this.mode = 0;
				Selection.objects = new UnityEngine.Object[] { go };
			}
			if (GUILayout.Button(new GUIContent("Combatant Spawner (Single)", this.combatant), this.buttonStyle))
			{
				this.mode = 7;
			}
			if (GUILayout.Button(new GUIContent("Combatant Spawner (Area)", this.combatant), this.buttonStyle))
			{
				this.mode = 8;
			}
			if (GUILayout.Button(new GUIContent("Block Combatant Spawn", this.blockCombatantSpawn), this.buttonStyle))
			{
				GameObject go = new GameObject("Block Combatant Spawn");
				SceneObjectHelper.PlaceObject(go.transform);
				go.AddComponent<BlockCombatantSpawn>();
				// The box collider keeps its default size. The Camera Border below enlarges its
				// box to 20 units on each axis.
				BoxCollider col = go.AddComponent<BoxCollider>();
				col.isTrigger = true;
				go.layer = 2;
				Undo.RegisterCreatedObjectUndo(go, "Created Block Combatant Spawn");
				this.mode = 0;
				Selection.objects = new UnityEngine.Object[] { go };
			}
			if (GUILayout.Button(new GUIContent("Level Zone", this.levelZone), this.buttonStyle))
			{
				this.mode = 11;
			}
			if (GUILayout.Button(new GUIContent("Camera Border", this.cameraBorder), this.buttonStyle))
			{
				GameObject go = new GameObject("Camera Border");
				SceneObjectHelper.PlaceObject(go.transform);
				go.AddComponent<CameraBorder>();
				BoxCollider col = go.AddComponent<BoxCollider>();
				col.size = new Vector3(20, 20, 20);
				col.isTrigger = true;
				go.layer = 2;
				Undo.RegisterCreatedObjectUndo(go, "Created Camera Border");
				this.mode = 0;
				Selection.objects = new UnityEngine.Object[] { go };
			}
			if (GUILayout.Button("Game Object Manager", this.buttonStyle))
			{
				GameObject go = new GameObject("Game Object Manager");
				SceneObjectHelper.PlaceObject(go.transform);
				// Shows no icon because no gizmo texture is loaded for it.
				go.AddComponent<GameObjectManager>();
				Undo.RegisterCreatedObjectUndo(go, "Created Game Object Manager");
				this.mode = 0;
				Selection.objects = new UnityEngine.Object[] { go };
			}
			if (GUILayout.Button(new GUIContent("Interaction Controller", this.interactionController), this.buttonStyle))
			{
				this.mode = 10;
			}
		}
		else if (this.mode == 2)
		{
			if (GUILayout.Button("Cancel", this.buttonStyle))
			{
				this.mode = 0;
			}
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Add Component");
			scrollView = EditorGUILayout.BeginScrollView(scrollView);
			// With nothing selected, every Add Component button is disabled. This group is closed
			// by the EndDisabledGroup at the end of the branch.
			EditorGUI.BeginDisabledGroup(Selection.objects.Length == 0);
			if (GUILayout.Button(new GUIContent("Event Interaction", this.gameEvent), this.buttonStyle))
			{
				// AddToSelection returns the components it added. Each one is then given a default
				// start type: click for interactions, the action key for scene changers and
				// battles, enter for music players and spawners.
				List<EventInteraction> sc = SceneObjectHelper.AddToSelection<EventInteraction>();
				foreach (EventInteraction ei in sc)
				{
					ei.startType = EventStartType.OnClick;
				}
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Shop Interaction", this.shopEvent), this.buttonStyle))
			{
				List<ShopInteraction> sc = SceneObjectHelper.AddToSelection<ShopInteraction>();
				foreach (ShopInteraction ee in sc)
				{
					ee.startType = EventStartType.OnClick;
				}
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Variable Event", this.variableEvent), this.buttonStyle))
			{
				List<VariableEvent> sc = SceneObjectHelper.AddToSelection<VariableEvent>();
				foreach (VariableEvent ve in sc)
				{
					ve.startType = EventStartType.OnClick;
				}
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Save Point", this.savePoint), this.buttonStyle))
			{
				List<SavePoint> sc = SceneObjectHelper.AddToSelection<SavePoint>();
				foreach (SavePoint sp in sc)
				{
					sp.startType = EventStartType.OnClick;
				}
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Spawn Point", this.spawnPoint), this.buttonStyle))
			{
				// The spawn point keeps its default settings.
				SceneObjectHelper.AddToSelection<SpawnPoint>();
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Scene Changer", this.sceneChanger), this.buttonStyle))
			{
				List<SceneChanger> sc = SceneObjectHelper.AddToSelection<SceneChanger>();
				foreach (SceneChanger scd in sc)
				{
					// A collider is added only when the object has none, so an existing collider
					// and its layer stay as they are. Only objects that get the new 2.5 radius
					// trigger are moved to layer 2.
					if (scd.GetComponent<Collider>() == null)
					{
						SphereCollider col = scd.gameObject.AddComponent<SphereCollider>();
						col.radius = 2.5f;
						col.isTrigger = true;
						scd.gameObject.layer = 2;
					}
					scd.startType = EventStartType.ActionKey;
				}
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Item Collector", this.itemCollector), this.buttonStyle))
			{
				List<ItemCollector> sc = SceneObjectHelper.AddToSelection<ItemCollector>();
				foreach (ItemCollector ic in sc)
				{
					ic.startType = EventStartType.OnClick;
				}
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Music Player", this.musicPlayer), this.buttonStyle))
			{
				List<MusicPlayer> sc = SceneObjectHelper.AddToSelection<MusicPlayer>();
				foreach (MusicPlayer music in sc)
				{
					music.startType = EventStartType.OnEnter;
				}
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Area", this.area), this.buttonStyle))
			{
				// This group of types is added with the NoSceneID variant of the helper. Areas get
				// a radius 5 trigger only if they have no collider, and every area is auto-named.
				List<AreaComponent> list = SceneObjectHelper.AddToSelectionNoSceneID<AreaComponent>();
				foreach (AreaComponent area in list)
				{
					if (area.GetComponent<Collider>() == null)
					{
						SphereCollider col = area.gameObject.AddComponent<SphereCollider>();
						col.radius = 5;
						col.isTrigger = true;
						area.gameObject.layer = 2;
					}
					area.SetAutoName();
				}
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Scene Object", this.sceneObject), this.buttonStyle))
			{
				SceneObjectHelper.AddToSelectionNoSceneID<SceneObjectComponent>();
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Object Variables", this.objectVariables), this.buttonStyle))
			{
				SceneObjectHelper.AddToSelection<ObjectVariablesComponent>();
				this.mode = 0;
			}
			if (GUILayout.Button("Component Manager", this.buttonStyle))
			{
				SceneObjectHelper.AddToSelectionNoSceneID<ComponentManager>();
				this.mode = 0;
			}
			if (GUILayout.Button("Object HUD", this.buttonStyle))
			{
				SceneObjectHelper.AddToSelectionNoSceneID<ObjectHUDComponent>();
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Add Combatant", this.combatant), this.buttonStyle))
			{
				SceneObjectHelper.AddToSelectionNoSceneID<AddCombatant>();
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Battle", this.battle), this.buttonStyle))
			{
				List<BattleComponent> sc = SceneObjectHelper.AddToSelection<BattleComponent>();
				foreach (BattleComponent bt in sc)
				{
					if (bt.GetComponent<Collider>() == null)
					{
						SphereCollider col = bt.gameObject.AddComponent<SphereCollider>();
						col.radius = 5;
						col.isTrigger = true;
						bt.gameObject.layer = 2;
					}
					bt.startType = EventStartType.ActionKey;
				}
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Battle Grid", this.battleGrid), this.buttonStyle))
			{
				SceneObjectHelper.AddToSelectionNoSceneID<BattleGridComponent>();
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Combatant Spawner", this.combatant), this.buttonStyle))
			{
				List<CombatantSpawner> sc = SceneObjectHelper.AddToSelection<CombatantSpawner>();
				foreach (CombatantSpawner cb in sc)
				{
					cb.startType = EventStartType.OnEnter;
				}
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Block Combatant Spawn", this.blockCombatantSpawn), this.buttonStyle))
			{
				// These buttons loop over the selection themselves instead of calling the helper,
				// and they register nothing for undo.
				foreach (GameObject go in Selection.objects)
				{
					if (go != null)
					{
						// The component is added to each selected object. A box trigger on layer 2
						// is added only when the object has no collider yet.
						go.AddComponent<BlockCombatantSpawn>();
						if (go.GetComponent<Collider>() == null)
						{
							BoxCollider col = go.AddComponent<BoxCollider>();
							col.isTrigger = true;
							go.layer = 2;
						}
					}
				}
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Equipment Viewer", this.equipmentViewer), this.buttonStyle))
			{
				foreach (GameObject go in Selection.objects)
				{
					if (go != null)
					{
						go.AddComponent<EquipmentViewer>();
					}
				}
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Place On Ground", this.placeOnGround), this.buttonStyle))
			{
				foreach (GameObject go in Selection.objects)
				{
					if (go != null)
					{
						go.AddComponent<PlaceOnGround>();
					}
				}
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Damage Dealer", this.damageDealer), this.buttonStyle))
			{
				foreach (GameObject go in Selection.objects)
				{
					if (go != null)
					{
						if (go.GetComponent<Collider>() == null)
						{
							BoxCollider col = go.AddComponent<BoxCollider>();
							col.isTrigger = true;
							go.layer = 2;
						}
						// Unity sends trigger messages only when at least one of the two objects
						// has a rigidbody. This one has gravity off and its position and rotation
						// frozen, so it does not move the object.
						if (go.GetComponent<Rigidbody>() == null)
						{
							Rigidbody rb = go.AddComponent<Rigidbody>();
							rb.useGravity = false;
							rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
						}
						// Damage Zone below uses the same collider and rigidbody setup before
						// adding its component.
						go.AddComponent<DamageDealer>();
					}
				}
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Damage Zone", this.damageZone), this.buttonStyle))
			{
				foreach (GameObject go in Selection.objects)
				{
					if (go != null)
					{
						if (go.GetComponent<Collider>() == null)
						{
							BoxCollider col = go.AddComponent<BoxCollider>();
							col.isTrigger = true;
							go.layer = 2;
						}
						if (go.GetComponent<Rigidbody>() == null)
						{
							Rigidbody rb = go.AddComponent<Rigidbody>();
							rb.useGravity = false;
							rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
						}
						go.AddComponent<DamageZone>();
					}
				}
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("2D Interaction Controller", this.interactionController), this.buttonStyle))
			{
				foreach (GameObject go in Selection.objects)
				{
					if (go != null)
					{
						// The 2D variant checks for 2D physics components only. A selected object
						// with a 3D collider still gets a 1 by 2 box trigger here.
						if (go.GetComponent<Collider2D>() == null)
						{
							BoxCollider2D col = go.AddComponent<BoxCollider2D>();
							col.size = new Vector2(1, 2);
							col.isTrigger = true;
							go.layer = 2;
						}
						if (go.GetComponent<Rigidbody2D>() == null)
						{
							// The 2D body has gravity scale 0, is kinematic, and has position and
							// rotation frozen, so it only serves to detect triggers.
							Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
							rb.gravityScale = 0;
							rb.isKinematic = true;
							rb.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
						}
						go.AddComponent<InteractionController>();
					}
				}
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("3D Interaction Controller", this.interactionController), this.buttonStyle))
			{
				foreach (GameObject go in Selection.objects)
				{
					if (go != null)
					{
						// The 3D variant adds a 1.5 by 2 by 1 box trigger and a kinematic,
						// gravity-free, frozen rigidbody, each only when the object lacks one.
						if (go.GetComponent<Collider>() == null)
						{
							BoxCollider col = go.AddComponent<BoxCollider>();
							col.size = new Vector3(1.5f, 2, 1);
							col.isTrigger = true;
							go.layer = 2;
						}
						if (go.GetComponent<Rigidbody>() == null)
						{
							Rigidbody rb = go.AddComponent<Rigidbody>();
							rb.useGravity = false;
							rb.isKinematic = true;
							rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
						}
						go.AddComponent<InteractionController>();
					}
				}
				this.mode = 0;
			}
			// Closes the disabled group opened before the first Add Component button.
			EditorGUI.EndDisabledGroup();
		}
		else if (this.mode == 3)
		{
			if (GUILayout.Button("Cancel", this.buttonStyle))
			{
				this.mode = 0;
			}
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Create Camera Position");
			scrollView = EditorGUILayout.BeginScrollView(scrollView);
			Camera camera = null;
			GameObject target = null;
			// The menu needs exactly two selected objects: one with a Camera and another without
			// one. If both or neither have a camera, one lookup returns null and the help box
			// below is shown.
			if (Selection.objects.Length == 2 && ((camera = this.GetSelectedCamera()) != null) &&
				(target = this.GetSelectedNotCamera()) != null)
			{
				EditorGUILayout.HelpBox("Remember to save the settings in the editor window after creating"
					+ " the camera position.", MessageType.Info);
				EditorGUILayout.Separator();
				this.cpLocal = EditorGUILayout.Toggle("Local Space", this.cpLocal);
				this.cpRotOff = EditorGUILayout.Toggle("Rotation Is Offset", this.cpRotOff);
				this.cpLook = EditorGUILayout.Toggle("Look At", this.cpLook);
				// While Look At is on, the scene camera is turned toward the target on every
				// repaint. This changes the actual camera transform in the scene, and the rotation
				// shown and stored below reflects that change.
				if (this.cpLook)
				{
					camera.transform.LookAt(target.transform);
				}
				EditorGUI.BeginDisabledGroup(true);
				// A read-only preview. The position is always the world-space offset from target
				// to camera, even when Local Space is on.
				EditorGUILayout.Vector3Field("Position", camera.transform.position - target.transform.position);
				EditorGUILayout.Vector3Field("Rotation", camera.transform.eulerAngles);
				EditorGUILayout.FloatField("Field Of View", camera.fieldOfView);
				EditorGUI.EndDisabledGroup();

				EditorGUILayout.Separator();
				if (GUILayout.Button("Create Camera Position"))
				{
					ORKWindow.Instance();
					// Adds an empty entry to ORK's camera position data and fetches it by the
					// returned id, so the fields below are written into the stored entry.
					int id = ORK.CameraPositions.Add();
					CameraPosition cp = ORK.CameraPositions.Get(id);
					cp.name = "New (From Scene)";
					// The same world-space offset as the one displayed. With Local Space on, it is
					// stored in the target's local space instead, as the camera position reads it.
					cp.position = camera.transform.position - target.transform.position;
					if (this.cpLocal)
					{
						cp.position = target.transform.InverseTransformPoint(camera.transform.position);
					}
					cp.rotation = camera.transform.eulerAngles;
					cp.fieldOfView = camera.fieldOfView;
					// setFoV is always enabled, so the camera's current field of view is applied
					// when the position is used.
					cp.setFoV = true;
					cp.localSpace = this.cpLocal;
					cp.rotationIsOffset = this.cpRotOff;
					cp.lookAt = this.cpLook;
					// Opens the new entry in the ORK editor window for review. The help box above
					// asks the user to save the settings there.
					ORKWindow.Instance().EditSetting(ORKDataType.CameraPositions, id);
					EditorWindow.FocusWindowIfItsOpen<ORKEditorWindow>();
					this.mode = 0;
				}
			}
			else
			{
				// Shown until the selection matches the two-object rule above.
				EditorGUILayout.HelpBox("Select a camera and a game object in your scene."
					+ "\nThe camera position will be created using the selected game object as target.",
									MessageType.Info);
			}
		}
		else if (this.mode == 4)
		{
			if (GUILayout.Button("Cancel", this.buttonStyle))
			{
				// Cancel drops the chosen asset so the next visit starts from a fresh preload.
				this.projectAsset = null;
				this.mode = 0;
			}
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Add Game Starter");
			scrollView = EditorGUILayout.BeginScrollView(scrollView);

			EditorGUILayout.HelpBox("Select the ORK Project Asset that will be used by this game starter."
				+ "\nThe ORK Project Asset holds your game's data and is used to set up ORK correctly for a running game."
				+ "\nIt must be in the first scene of your game (e.g. in the main menu scene), also while testing in Unity, you need to start from this scene.", MessageType.Info);

			EditorGUILayout.Separator();

			// Passing false for allowSceneObjects limits the field to project assets.
			this.projectAsset = (ORKProjectAsset)EditorGUILayout.ObjectField("ORK Project Asset",
				this.projectAsset, typeof(ORKProjectAsset), false);

			this.quickTest = EditorGUILayout.Toggle("Quick Testing", this.quickTest);

			EditorGUILayout.Separator();
			// The Add Game Starter button stays disabled until a project asset is chosen.
			EditorGUI.BeginDisabledGroup(this.projectAsset == null);

			if (GUILayout.Button(new GUIContent("Add Game Starter", this.gameStarter), this.buttonStyle))
			{
				// Creates a new object named ORK Game Starter. Unlike most objects here, it is not
				// placed through SceneObjectHelper.
				GameStarter gs = new GameObject("ORK Game Starter").AddComponent<GameStarter>();
				gs.project = this.projectAsset;
				// Quick Testing maps to the starter's startGame flag.
				gs.startGame = this.quickTest;
				Undo.RegisterCreatedObjectUndo(gs.gameObject, "Created ORK Game Starter");
				this.projectAsset = null;
				this.mode = 0;
				Selection.objects = new UnityEngine.Object[] { gs.gameObject };
			}


			EditorGUI.EndDisabledGroup();
		}
		else if (this.mode == 5)
		{
			// The Cancel buttons in modes 5 to 11 also clear the project asset, even though these
			// menus do not use it.
			if (GUILayout.Button("Cancel", this.buttonStyle))
			{
				this.projectAsset = null;
				this.mode = 0;
			}
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Create Battle");
			scrollView = EditorGUILayout.BeginScrollView(scrollView);
			if (GUILayout.Button(new GUIContent("Turn Based Battle", this.battle), this.buttonStyle))
			{
				// The helper creates and registers the battle. The returned component then gets
				// the chosen system type.
				this.CreateBattleComponent().battleType = BattleSystemType.TurnBased;
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Active Time Battle", this.battle), this.buttonStyle))
			{
				this.CreateBattleComponent().battleType = BattleSystemType.ActiveTime;
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Real Time Battle", this.battle), this.buttonStyle))
			{
				this.CreateBattleComponent().battleType = BattleSystemType.RealTime;
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Phase Battle", this.battle), this.buttonStyle))
			{
				this.CreateBattleComponent().battleType = BattleSystemType.Phase;
				this.mode = 0;
			}
		}
		else if (this.mode == 6)
		{
			if (GUILayout.Button("Cancel", this.buttonStyle))
			{
				this.projectAsset = null;
				this.mode = 0;
			}
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Create Random Battle Area");
			scrollView = EditorGUILayout.BeginScrollView(scrollView);
			if (GUILayout.Button(new GUIContent("Turn Based Battle", this.randomBattleArea), this.buttonStyle))
			{
				this.CreateRandomBattleArea().battleType = BattleSystemType.TurnBased;
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Active Time Battle", this.randomBattleArea), this.buttonStyle))
			{
				this.CreateRandomBattleArea().battleType = BattleSystemType.ActiveTime;
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Real Time Battle", this.randomBattleArea), this.buttonStyle))
			{
				this.CreateRandomBattleArea().battleType = BattleSystemType.RealTime;
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Phase Battle", this.randomBattleArea), this.buttonStyle))
			{
				this.CreateRandomBattleArea().battleType = BattleSystemType.Phase;
				this.mode = 0;
			}
		}
		else if (this.mode == 7)
		{
			if (GUILayout.Button("Cancel", this.buttonStyle))
			{
				this.projectAsset = null;
				this.mode = 0;
			}
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Create Combatant Spawner (Single)");
			scrollView = EditorGUILayout.BeginScrollView(scrollView);
			if (GUILayout.Button(new GUIContent("Turn Based Battle", this.combatant), this.buttonStyle))
			{
				// false selects the single spawner: no collider is added, and it is named
				// "Combatant Spawner".
				this.CreateCombatantSpawner(false).battleType = BattleSystemType.TurnBased;
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Active Time Battle", this.combatant), this.buttonStyle))
			{
				this.CreateCombatantSpawner(false).battleType = BattleSystemType.ActiveTime;
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Real Time Battle", this.combatant), this.buttonStyle))
			{
				this.CreateCombatantSpawner(false).battleType = BattleSystemType.RealTime;
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Phase Battle", this.combatant), this.buttonStyle))
			{
				this.CreateCombatantSpawner(false).battleType = BattleSystemType.Phase;
				this.mode = 0;
			}
		}
		else if (this.mode == 8)
		{
			if (GUILayout.Button("Cancel", this.buttonStyle))
			{
				this.projectAsset = null;
				this.mode = 0;
			}
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Create Combatant Spawner (Area)");
			scrollView = EditorGUILayout.BeginScrollView(scrollView);
			if (GUILayout.Button(new GUIContent("Turn Based Battle", this.combatant), this.buttonStyle))
			{
				// true adds a 10 by 10 by 10 box trigger and names the object "Combatant Spawner
				// Area".
				this.CreateCombatantSpawner(true).battleType = BattleSystemType.TurnBased;
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Active Time Battle", this.combatant), this.buttonStyle))
			{
				this.CreateCombatantSpawner(true).battleType = BattleSystemType.ActiveTime;
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Real Time Battle", this.combatant), this.buttonStyle))
			{
				this.CreateCombatantSpawner(true).battleType = BattleSystemType.RealTime;
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Phase Battle", this.combatant), this.buttonStyle))
			{
				this.CreateCombatantSpawner(true).battleType = BattleSystemType.Phase;
				this.mode = 0;
			}
		}
		else if (this.mode == 9)
		{
			if (GUILayout.Button("Cancel", this.buttonStyle))
			{
				this.projectAsset = null;
				this.mode = 0;
			}
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Create Real Time Battle Area");
			scrollView = EditorGUILayout.BeginScrollView(scrollView);
			if (GUILayout.Button(new GUIContent("Whole Scene", this.battle), this.buttonStyle))
			{
				// false creates an area that covers the whole scene: it has no collider, and its
				// name ends with "(Scene)".
				this.CreateRealTimeArea(false);
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Limited Area", this.battle), this.buttonStyle))
			{
				this.CreateRealTimeArea(true);
				this.mode = 0;
			}
		}
		else if (this.mode == 10)
		{
			if (GUILayout.Button("Cancel", this.buttonStyle))
			{
				this.projectAsset = null;
				this.mode = 0;
			}
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Create Interaction Controller");
			scrollView = EditorGUILayout.BeginScrollView(scrollView);
			if (GUILayout.Button(new GUIContent("2D Interaction Controller", this.interactionController), this.buttonStyle))
			{
				// Same setup as the 2D Add Component path, except that the object is always new,
				// so the collider and body are added without checks.
				GameObject go2 = new GameObject("Interaction Controller");
				SceneObjectHelper.PlaceObject(go2.transform);
				BoxCollider2D col2 = go2.AddComponent<BoxCollider2D>();
				col2.size = new Vector2(1, 2);
				col2.isTrigger = true;
				go2.layer = 2;
				Rigidbody2D rb = go2.AddComponent<Rigidbody2D>();
				rb.gravityScale = 0;
				rb.isKinematic = true;
				rb.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
				go2.AddComponent<InteractionController>();
				Undo.RegisterCreatedObjectUndo(go2, "Created 2D Interaction Controller");
				this.mode = 0;
				Selection.objects = new UnityEngine.Object[] { go2 };
			}
			if (GUILayout.Button(new GUIContent("3D Interaction Controller", this.interactionController), this.buttonStyle))
			{
				// The 3D variant uses a 1.5 by 2 by 1 box trigger and a kinematic, gravity-free
				// rigidbody with position and rotation frozen.
				GameObject go2 = new GameObject("Interaction Controller");
				SceneObjectHelper.PlaceObject(go2.transform);
				BoxCollider col2 = go2.AddComponent<BoxCollider>();
				col2.size = new Vector3(1.5f, 2, 1);
				col2.isTrigger = true;
				go2.layer = 2;
				Rigidbody rb = go2.AddComponent<Rigidbody>();
				rb.useGravity = false;
				rb.isKinematic = true;
				rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
				go2.AddComponent<InteractionController>();
				Undo.RegisterCreatedObjectUndo(go2, "Created 3D Interaction Controller");
				this.mode = 0;
				Selection.objects = new UnityEngine.Object[] { go2 };
			}
		}
		else if (this.mode == 11)
		{
			if (GUILayout.Button("Cancel", this.buttonStyle))
			{
				this.projectAsset = null;
				this.mode = 0;
			}
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Create Level Zone");
			scrollView = EditorGUILayout.BeginScrollView(scrollView);
			if (GUILayout.Button(new GUIContent("Whole Scene", this.levelZone), this.buttonStyle))
			{
				// As with the real time area, false creates a scene-wide zone with no collider,
				// and true adds a 10 unit box trigger.
				this.CreateLevelZone(false);
				this.mode = 0;
			}
			if (GUILayout.Button(new GUIContent("Limited Area", this.levelZone), this.buttonStyle))
			{
				this.CreateLevelZone(true);
				this.mode = 0;
			}
		}
		// Closes the scroll view opened by whichever branch ran in this pass.
		EditorGUILayout.EndScrollView();
	}

	/// <summary>
	/// Creates a Battle object with a radius 5 sphere trigger on layer 2 that starts on the action
	/// key. The caller sets the battle type on the returned component.
	/// </summary>
	private BattleComponent CreateBattleComponent()
	{
		BattleComponent battle = SceneObjectHelper.Create<BattleComponent>("Battle");
		SphereCollider col = battle.gameObject.AddComponent<SphereCollider>();
		col.radius = 5;
		col.isTrigger = true;
		battle.gameObject.layer = 2;
		battle.startType = EventStartType.ActionKey;
		Undo.RegisterCreatedObjectUndo(battle.gameObject, "Created Battle");
		return battle;
	}

	/// <summary>
	/// Creates a placed object with a 10 unit box trigger on layer 2, registers it for undo, and
	/// selects it. The RandomBattleArea is added last and returned, so the caller can set its
	/// battle type.
	/// </summary>
	private RandomBattleArea CreateRandomBattleArea()
	{
		GameObject go2 = new GameObject("Random Battle Area");
		SceneObjectHelper.PlaceObject(go2.transform);
		BoxCollider col2 = go2.AddComponent<BoxCollider>();
		col2.size = new Vector3(10, 10, 10);
		col2.isTrigger = true;
		go2.layer = 2;
		Undo.RegisterCreatedObjectUndo(go2, "Created Random Battle Area");
		Selection.objects = new UnityEngine.Object[] { go2 };
		return go2.AddComponent<RandomBattleArea>();
	}

	private CombatantSpawner CreateCombatantSpawner(bool area)
	{
		// The area flag changes the name: true gives "Combatant Spawner Area" and false gives
		// "Combatant Spawner". The spawner starts on enter and is put on layer 2 in both cases,
		// but only the area variant gets a collider.
		CombatantSpawner battle = SceneObjectHelper.Create<CombatantSpawner>("Combatant Spawner" + (area ? " Area" : ""));
		battle.startType = EventStartType.OnEnter;
		battle.gameObject.layer = 2;

		if (area)
		{
			BoxCollider col = battle.gameObject.AddComponent<BoxCollider>();
			col.size = new Vector3(10, 10, 10);
			col.isTrigger = true;
		}
		Undo.RegisterCreatedObjectUndo(battle.gameObject, "Created Combatant Spawner");
		return battle;
	}

	private RealTimeBattleArea CreateRealTimeArea(bool area)
	{
		// When area is false, the object is named with the "(Scene)" suffix and keeps its default
		// layer, because no collider is added.
		GameObject go = new GameObject(area ? "Real Time Battle Area" : "Real Time Battle Area (Scene)");
		SceneObjectHelper.PlaceObject(go.transform);
		if (area)
		{
			BoxCollider col = go.AddComponent<BoxCollider>();
			col.size = new Vector3(10, 10, 10);
			col.isTrigger = true;
			go.layer = 2;
		}
		Undo.RegisterCreatedObjectUndo(go, "Created Real Time Battle Area");
		Selection.objects = new UnityEngine.Object[] { go };
		// The component is added after the undo registration and the selection change. Undoing the
		// creation removes the whole object, including this component.
		return go.AddComponent<RealTimeBattleArea>();
	}

	/// <summary>
	/// Follows the same pattern as CreateRealTimeArea: area true adds a 10 by 10 by 10 box trigger
	/// on layer 2, area false leaves the zone scene-wide. The object is selected, and the LevelZone
	/// component is returned.
	/// </summary>
	private LevelZone CreateLevelZone(bool area)
	{
		GameObject go = new GameObject(area ? "Level Zone" : "Level Zone (Scene)");
		SceneObjectHelper.PlaceObject(go.transform);
		if (area)
		{
			BoxCollider col = go.AddComponent<BoxCollider>();
			col.size = new Vector3(10, 10, 10);
			col.isTrigger = true;
			go.layer = 2;
		}
		Undo.RegisterCreatedObjectUndo(go, "Created Level Zone");
		Selection.objects = new UnityEngine.Object[] { go };
		return go.AddComponent<LevelZone>();
	}

	void OnInspectorUpdate()
	{
		// Unity calls this several times a second. Repainting here keeps selection-dependent parts
		// current, such as the disabled Add Component buttons and the camera position preview,
		// even when the user does not interact with the window.
		this.Repaint();
	}

	/// <summary>
	/// gets the selected camera.
	/// return null if there is no camera selected
	/// </summary>
	/// <returns>selected camera or null</returns>
	public Camera GetSelectedCamera()
	{
		// Returns the first selected object that has a Camera. In mode 3 this is the source of the
		// position, rotation and field of view.
		foreach (GameObject go in Selection.objects)
		{
			if (go != null)
			{
				Camera cam = go.GetComponent<Camera>();
				if (cam != null)
				{
					return cam;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Gets the selected not camera object.
	/// </summary>
	/// <returns>The selected not camera.</returns>
	public GameObject GetSelectedNotCamera()
	{
		// Returns the first selected object without a Camera, which mode 3 uses as the target of
		// the new camera position.
		foreach (GameObject go in Selection.objects)
		{
			if (go != null && go.GetComponent<Camera>() == null)
			{
				return go;
			}
		}
		return null;
	}
}
