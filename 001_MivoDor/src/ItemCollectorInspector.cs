/*
 * Draws the Unity inspector for an ItemCollector component and writes each edit straight back into
 * its fields. Each pass records an undo step, runs the shared base setup, then draws foldout
 * sections in a fixed order. The collection type decides which fields appear and which are forced:
 * Box clears the scene ID and the collected event, Invisible pins the item list to one entry, and
 * Normal lets items be added freely. These forcing rules only run while their foldout section is
 * open. Each foldout's Begin call is matched by an EndFoldout, including on the early returns
 * inside the item list, and any GUI change marks the object dirty.
 */
using System;
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

[CustomEditor(typeof(ItemCollector))]
public class ItemCollectorInspector : BaseInspector
{
	/// <summary>
	/// Called by Unity whenever the inspector is drawn; the editor's target is cast to
	/// ItemCollector and handed on.
	/// </summary>
	public override void OnInspectorGUI()
	{
		this.ShowSettings(this.target as ItemCollector);
	}

	/// <summary>
	/// The parameter shadows the editor's own target field, so every use of target below means the
	/// cast component.
	/// </summary>
	private void ShowSettings(ItemCollector target)
	{
		// Recorded before any field is touched, so every edit made later in this pass can be
		// undone in one step.
		Undo.RecordObject(target, "Change to 'Item Collector' on " + target.name);
		this.BaseInit();

		// Runs before any section is drawn, so a non-box collector that wants a scene ID but still
		// holds the unassigned value -1 gets one even while the Collection Settings foldout is
		// closed.
		if (target.useSceneID && target.sceneID == -1 && CollectionType.Box != target.collectionType)
		{
			SceneObjectHelper.SetNextSceneID(target);
		}

		if (ORKEditor.BeginFoldoutInspector(ref this.fold1, "Collection Settings"))
		{
			// The enum goes through an int because the toolbar helper edits an int by reference;
			// the result is cast back at once.
			int collectionType = (int)target.collectionType;
			ORKEditor.EnumToolbar("Collection Type", ref collectionType, typeof(CollectionType));
			target.collectionType = (CollectionType)collectionType;
			if (CollectionType.Box == target.collectionType)
			{
				target.useBoxID = EditorGUILayout.Toggle("Use Box ID", target.useBoxID);
				if (target.useBoxID)
				{
					EditorGUILayout.HelpBox("The box ID is used to keep track of box contents.\nIf boxes share the same ID, their content will also be shared.\nThe box ID is used game-wide, i.e. also in different scenes.", MessageType.Info);
					// An empty ID is replaced with a fresh GUID on the spot, and the button allows
					// regenerating it by hand. Boxes that share one ID share their contents.
					if (target.boxID == "" || ORKEditor.Button("Get New Box ID", ORKEditor.WIDTH))
					{
						target.boxID = Guid.NewGuid().ToString();
					}
					target.boxID = EditorGUILayout.TextField(target.boxID);
				}
				// Boxes are tracked by box ID, not scene ID, so the scene ID is forced back to -1.
				// This also keeps the auto-assignment at the top from firing for boxes.
				target.sceneID = -1;
			}
			else
			{
				target.useSceneID = EditorGUILayout.Toggle("Use Scene ID", target.useSceneID);
				if (target.useSceneID)
				{
					EditorGUILayout.HelpBox("The scene ID is used to keep track of collected items.\nIf items share the same ID (in a scene), their collected state will be shared.\nThe scene ID is used scene-wide, i.e. not in different scenes.", MessageType.Info);
					// -1 marks an unassigned ID, so one is fetched automatically the first time
					// the option is on.
					if (target.sceneID == -1 || ORKEditor.Button("Get New Scene ID", ORKEditor.WIDTH))
					{
						SceneObjectHelper.SetNextSceneID(target);
					}
					if (ORKEditor.Button("Reset All IDs", ORKEditor.WIDTH))
					{
						SceneObjectHelper.ResetAllSceneIDs<ItemCollector>();
					}
				    target.sceneID = EditorGUILayout.IntField("Scene ID", target.sceneID);
					// Hand-typed negatives are clamped to 0, which keeps -1 reserved for the
					// unassigned or disabled state.
					if (target.sceneID < 0)
					{
					    target.sceneID = 0;
					}
				}
				else
				{
				    // Turning the option off returns the ID to -1, so turning it on again fetches
				    // a fresh ID.
				    target.sceneID = -1;
				}
				target.destroyObject = EditorGUILayout.Toggle("Destroy Collected Object", target.destroyObject);
			}

			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Start Settings");
			this.EventStartSettings(target);

			EditorGUILayout.Separator();
			target.blockControl = EditorGUILayout.Toggle("Block Control", target.blockControl);
			
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Faction Settings");
			target.useFaction = EditorGUILayout.Toggle("Owned By Faction", target.useFaction);
			if (target.useFaction)
			{
			    target.factionID = EditorGUILayout.Popup("Faction", target.factionID, ORK.Factions.GetNames(true));
			}

			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Game Event Settings");
			EditorGUILayout.HelpBox("Optionally execute a game event before or after the item collection.\nThe 'Start Game Event' will be used before starting the collection.\nThe 'End Game Event' will be used after the collection, but before changing variables or destroying the game object.\nThis game object (or the spawned item prefab) will be used as event object, the player as starting object.\nThe 'Collected Game Event' will be used for already collected items when the scene is loaded.", MessageType.Info);
			target.startGameEvent = (ORKGameEvent)EditorGUILayout.ObjectField("Start Game Event", target.startGameEvent, typeof(ORKGameEvent), false);
			// The spawned-prefab option applies only to non-box collectors, so it is hidden for
			// boxes while its stored value is kept.
			if (target.startGameEvent != null && CollectionType.Box != target.collectionType)
			{
				target.startEventUsePrefab = EditorGUILayout.Toggle("Use Spawned Prefab", target.startEventUsePrefab);
			}

			target.endGameEvent = (ORKGameEvent)EditorGUILayout.ObjectField("End Game Event", target.endGameEvent, typeof(ORKGameEvent), false);
			target.useCancelEndGameEvent = EditorGUILayout.Toggle("Use Cancel Event", target.useCancelEndGameEvent);
			if (target.useCancelEndGameEvent)
			{
				target.cancelEndGameEvent = (ORKGameEvent)EditorGUILayout.ObjectField("Cancel Game Event", target.cancelEndGameEvent, typeof(ORKGameEvent), false);
			}
			else
			{
				// Clearing the reference when the toggle is off keeps a hidden cancel event from
				// being used.
				target.cancelEndGameEvent = null;
			}
			// The prefab option is shown if either an end event or a cancel event is set.
			if ((target.endGameEvent != null || target.cancelEndGameEvent != null) 
				&& CollectionType.Box != target.collectionType)
			{
				target.endEventUsePrefab = EditorGUILayout.Toggle("Use Spawned Prefab", target.endEventUsePrefab);
			}
			// A collected event only makes sense for a non-box object that stays in the scene, so
			// it is cleared for boxes and for objects destroyed on collection.
			if (CollectionType.Box != target.collectionType && target.destroyObject == false)
			{
				target.collectedGameEvent = (ORKGameEvent)EditorGUILayout.ObjectField("Collected Game Event", target.collectedGameEvent, typeof(ORKGameEvent), false);
			}
			else
			{
				target.collectedGameEvent = null;
			}
			
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Place On Ground");
			target.onGround = EditorGUILayout.Toggle("Place On Ground", target.onGround);
			if (target.onGround)
			{
				target.distance = EditorGUILayout.FloatField("Distance", target.distance);
				ORKEditor.LayerMaskField("Layer Mask", ref target.layerMask, GUILayout.ExpandWidth(true));
			}

			EditorGUILayout.Separator();
		}
        ORKEditor.EndFoldout();

		if (CollectionType.Box == target.collectionType)
		{
			if (ORKEditor.BeginFoldoutInspector(ref this.fold6, "Item Box Settings"))
			{
				target.autoTakeAll = EditorGUILayout.Toggle("Auto Take All", target.autoTakeAll);
				if (target.autoTakeAll == false)
				{
					target.useInventoryExchangeMenu = EditorGUILayout.Toggle("Use Exchange Menu Screen", target.useInventoryExchangeMenu);
					if (target.useInventoryExchangeMenu == true)
					{
						// Checks the currently stored menu screen ID and shows an error when that
						// screen has no inventory-exchange part.
						if (ORK.MenuScreens.Get(target.menuScreenID).IsInventoryExchange() == false)
						{
							EditorGUILayout.HelpBox("The selected menu screen doesn't contain an 'Inventory Exchange' menu part.\nThe menu screen will not be displayed.", MessageType.Error);
						}
						target.menuScreenID = EditorGUILayout.Popup("Menu Screen", target.menuScreenID, ORK.MenuScreens.GetNames(true));
					}

					EditorGUILayout.Separator();

					target.useSpaceLimit = EditorGUILayout.Toggle("Use Space Limit", target.useSpaceLimit);
					if (target.useSpaceLimit)
					{
						target.spaceLimit = EditorGUILayout.FloatField("Space Limit", target.spaceLimit);
						// Negative space limits are clamped to 0.
						if (target.spaceLimit < 0)
						{
							target.spaceLimit = 0;
						}
					}
				}
			}
			ORKEditor.EndFoldout();
		}

		if (ORKEditor.BeginFoldoutInspector(ref this.fold2, "Item Settings"))
		{	
			target.setVariablesOnChance = EditorGUILayout.Toggle("Fail Sets Variables", target.setVariablesOnChance);
			if (CollectionType.Box == target.collectionType)
			{
				target.destroyEmptyBox = EditorGUILayout.Toggle("Destroy Empty Box", target.destroyEmptyBox);
			}
			else
			{
				target.showDialogue = EditorGUILayout.Toggle("Show Dialogue", target.showDialogue);
			}
			target.showNotification = EditorGUILayout.Toggle("Show Notification", target.showNotification);
			target.showConsole = EditorGUILayout.Toggle("Show Console", target.showConsole);

			EditorGUILayout.Separator();

			if (CollectionType.Invisible ==  target.collectionType)
			{
				// Invisible collectors hold exactly one item. Any other count, including 0 or 3,
				// is replaced by a single fresh default entry, and the old entries are dropped.
				if (target.item.Length != 1)
				{
				    target.item = new ItemGainSimple[1]{ new ItemGainSimple() };
				}
			}
			else if (CollectionType.Normal == target.collectionType)
			{
				if (ORKEditor.Button(new GUIContent("Add Item", EditorContent.Instance.AddIcon), ORKEditor.WIDTH))
				{
				    ArrayHelper.Add(ref target.item, new ItemGainSimple());
				}
			}
			else if (CollectionType.Box == target.collectionType)
			{
				target.useLoot = EditorGUILayout.Toggle("Use Loot", target.useLoot);
				if (target.useLoot)
				{
					EditorGUILayout.HelpBox("Uses the player combatant for level and variable conditions.\nThe player combatant must already be added to the player group when the scene is loaded.", MessageType.Info);
					target.lootID = EditorGUILayout.Popup("Loot", target.lootID, ORK.Loot.GetNames(true));
				}
				else
				{
					if (ORKEditor.Button(new GUIContent("Add Item", EditorContent.Instance.AddIcon), ORKEditor.WIDTH))
					{
					    ArrayHelper.Add(ref target.item, new ItemGainSimple());
					}
				}
			}
			// The item list is drawn for every type except a box that uses a loot table.
			if (CollectionType.Box != target.collectionType || target.useLoot == false)
			{
				for (int i = 0; i < target.item.Length; i++)
				{
					EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);
					// Normal collectors only get Remove and Copy while they hold more than one
					// item, so their last item can't be removed. Boxes always get the buttons and
					// may end up empty.
					if ((CollectionType.Normal == target.collectionType && target.item.Length > 1 )
						|| CollectionType.Box == target.collectionType)
					{
						EditorGUILayout.BeginHorizontal();
						if (ORKEditor.Button(new GUIContent("Remove", EditorContent.Instance.RemoveIcon), 
							ORKEditor.W_SMALL_BUTTON))
						{
						    ArrayHelper.RemoveAt(ref target.item, i);
						    // The array changed size mid-loop, so the pass ends at once to avoid
						    // indexing past the new bounds. The open groups are closed first, and
						    // the next repaint draws everything again.
						    EditorGUILayout.EndHorizontal();
						    EditorGUILayout.EndVertical();
						    ORKEditor.EndFoldout();
						    EditorUtility.SetDirty(target);
						    return;
						}
						if (ORKEditor.Button(new GUIContent("Copy", EditorContent.Instance.CopyIcon), 
							ORKEditor.W_SMALL_BUTTON))
						{
						    // The copy is made by moving the source item's data into a new
						    // instance through GetData and SetData. It is inserted right after the
						    // original and then leaves the pass early, just as Remove does.
						    ItemGainSimple gain = new ItemGainSimple();
						    gain.SetData(target.item[i].GetData());
						    ArrayHelper.Insert(ref target.item, i + 1, gain);
						    EditorGUILayout.EndHorizontal();
						    EditorGUILayout.EndVertical();
						    ORKEditor.EndFoldout();
						    EditorUtility.SetDirty(target);
						    return;
						}
						EditorGUILayout.EndHorizontal();
					}

					// Draws the fields of this item entry through the shared automation helper.
					EditorAutomation.Automate(target.item[i], this.baseEditor);
					EditorGUILayout.Separator();
					EditorGUILayout.EndVertical();
				}
			}
			
			EditorGUILayout.Separator();
		}
        ORKEditor.EndFoldout();

		// Prefab settings are skipped for Instant starts and for boxes.
		if (EventStartType.Instant != target.startType && CollectionType.Box != target.collectionType)
		{
	        if (ORKEditor.BeginFoldoutInspector(ref this.fold3, "Prefab Settings"))
	        {
				target.spawnPrefab = EditorGUILayout.Toggle("Spawn Prefab", target.spawnPrefab);
				if (target.spawnPrefab)
				{
					target.despawn = EditorGUILayout.Toggle("Despawn After Time", target.despawn);
					if (target.despawn)
					{
						target.despawnTime = EditorGUILayout.FloatField("Despawn Time (s)", target.despawnTime);
						target.despawnCollected = EditorGUILayout.Toggle("Set Collected", target.despawnCollected);
					}
					EditorGUILayout.Separator();
					
					target.doMount = EditorGUILayout.Toggle("Mount On Parent", target.doMount);
					EditorAutomation.Automate(target.mount, this.baseEditor);
					
			        EditorGUILayout.Separator();
			        // With automatic destruction on, spawn conditions are forced off and their
			        // options are hidden.
			        if (target.autoDestroy)
			        {
						target.spawnUseConditions = false;
			        }
					else
					{
						target.spawnUseConditions = EditorGUILayout.Toggle("Use Conditions", target.spawnUseConditions);
					    if (target.spawnUseConditions)
					    {
					        target.repeatCheckSpawn = EditorGUILayout.Toggle("Repeat Check", target.repeatCheckSpawn);
					        if (target.repeatCheckSpawn)
					        {
					            target.repeatCheckTime = EditorGUILayout.FloatField("Repeat Check After (s)", target.repeatCheckTime);
						        // Negative repeat intervals are clamped to 0.
						        if (target.repeatCheckTime < 0)
						        {
						            target.repeatCheckTime = 0;
						        }
					        }
					    }
					}
				}
				EditorGUILayout.Separator();
			}
	        ORKEditor.EndFoldout();
		}

        if (ORKEditor.BeginFoldoutInspector(ref this.fold4, "Variable Settings"))
        {
			this.VariableConditions(target);

			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Set After Collection");
			this.VariableSetter(target);
			
			EditorGUILayout.Separator();
		}
        ORKEditor.EndFoldout();

        if (ORKEditor.BeginFoldoutInspector(ref this.fold7, "Quest Conditions"))
        {	
			EditorAutomation.Automate(target.questCondition, this.baseEditor);

			EditorGUILayout.Separator();
		}
        ORKEditor.EndFoldout();

		// Marks the component dirty only when a control changed this pass, so Unity saves the
		// edited values.
		if (GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
}
