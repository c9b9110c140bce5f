/*
 * Draws the Inspector for an AddCombatant component as five foldout sections. Each redraw records
 * the target for Undo, writes each control's value straight into the component's fields, and marks
 * it dirty when any control changed. Some fields only appear when another one is set, and a few
 * values are generated or cleared here instead of by the user.
 */
using System;
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Editor;
using MivoDor.Behaviours;

[CustomEditor(typeof(AddCombatant))]
public class AddCombatantInspector : BaseInspector
{
	#region Functions
	/// <summary>
	/// Unity calls this on every Inspector redraw, and it only passes the inspected object, cast to
	/// AddCombatant, to ShowSettings.
	/// </summary>
	public override void OnInspectorGUI()
	{
		ShowSettings(base.target as AddCombatant);
	}
	
	void ShowSettings(AddCombatant target)
	{
		// Recording before any field is written lets the edits made during this redraw be undone.
		Undo.RecordObject(target, "Change to 'Add Combatant' on "+target.name);
		this.BaseInit();
		
		if(ORKEditor.BeginFoldoutInspector(ref fold1, "Combatant Settings"))
		{
			target.rememberCombatant = EditorGUILayout.Toggle("Remember Combatant", target.rememberCombatant);
			if(target.rememberCombatant)
			{
				ORKEditor.InfoText("Remembering the combatant will keep its status and position and restore it when reentering the scene.");
				
				// An empty ID is replaced with a fresh GUID on the next redraw, so a remembered
				// combatant never keeps a blank ID. The button forces a new one on demand.
				if(target.spawnerID == "" || ORKEditor.Button("Get New ID", ORKEditor.WIDTH))
				{
					target.spawnerID = Guid.NewGuid().ToString();
				}
				if(ORKEditor.Button("Reset All IDs", ORKEditor.WIDTH))
				{
					// Regenerates the ID of each AddCombatant returned by FindObjectsOfType that
					// remembers its combatant. Those with remembering off keep their ID.
					AddCombatant[] bcs = UnityEngine.Object.FindObjectsOfType<AddCombatant>();
					for(int i = 0; i < bcs.Length; i ++)
					{
						if(bcs[i] != null && bcs[i].rememberCombatant)
						{
							bcs[i].spawnerID = Guid.NewGuid().ToString();
						}
					}
				}
				target.spawnerID = EditorGUILayout.TextField(target.spawnerID);
			}
			EditorGUILayout.Separator();
			target.factionID = EditorGUILayout.Popup("Faction", target.factionID, ORK.Factions.GetNames(true));
			// combatantSetting is drawn by EditorAutomation with the inspector's baseEditor, not
			// field by field here.
			EditorAutomation.Automate(target.combatantSetting, baseEditor);
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();
		
		if(ORKEditor.BeginFoldoutInspector(ref fold2, "Battle Settings"))
		{
			target.battleType = (BattleSystemType)EditorGUILayout.EnumPopup("Battle Type", target.battleType);
			EditorGUILayout.Separator();
			
			EditorGUILayout.HelpBox("Select a game object from the scene with a 'BattleComponent' attached.\nThe selected battle object will be used for the battle and optionally placed between the combatants.\nWhen enabling 'Use Nearest Battle', the nearest game object with a 'BattleComponent' attached (within a defined range) will be used.If no object is selected or found, a default battle component will be generated for the battle.", MessageType.Info);
			EditorGUILayout.Separator();
			target.battleComponentObject = (GameObject)EditorGUILayout.ObjectField("Battle Object", target.battleComponentObject, typeof(GameObject), true);
			// An object without a BattleComponent is cleared right after it is selected, so this
			// field is either null or holds such an object.
			if(target.battleComponentObject != null && target.battleComponentObject.GetComponent<BattleComponent>() == null)
			{
				target.battleComponentObject = null;
			}
			// The position and rotation toggles are hidden while no object is set, but their
			// stored values remain.
			if(target.battleComponentObject != null)
			{
				target.setBCPos = EditorGUILayout.Toggle("Set Position", target.setBCPos);
				target.setBCRot = EditorGUILayout.Toggle("Set Rotation", target.setBCRot);
			}
			target.useNearestArena = EditorGUILayout.Toggle("Use Nearest Battle", target.useNearestArena);
			if(target.useNearestArena)
			{
				// Any float is accepted here, including negative values.
				target.arenaRange = EditorGUILayout.FloatField("Nearest Range", target.arenaRange);
			}
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();
		
		if(ORKEditor.BeginFoldoutInspector(ref fold3, "Move AI Settings"))
		{
			target.blockMoveAI = EditorGUILayout.Toggle("Block Move AI", target.blockMoveAI);
			// Blocking clears ownMoveAI in the else branch, so an own move AI is never left
			// selected while blocked.
			if(!target.blockMoveAI)
			{
				target.ownMoveAI = EditorGUILayout.Toggle("Own Move AI", target.ownMoveAI);
				if(target.ownMoveAI)
				{
					target.moveAIID = EditorGUILayout.Popup("Move AI", target.moveAIID, ORK.MoveAIs.GetNames(true));
				}
			}
			else
			{
				target.ownMoveAI = false;
			}
			
			EditorGUILayout.Separator();
			if(ORKEditor.Button(new GUIContent("Add Waypoint", EditorContent.Instance.AddIcon), ORKEditor.WIDTH))
			{
				// A new waypoint starts as a null slot that is filled through its object field
				// below.
				ArrayHelper.Add(ref target.waypoints, null);
			}
			if(target.waypoints.Length > 0)
			{
				target.randomWaypointOrder = EditorGUILayout.Toggle("Random Order", target.randomWaypointOrder);
				for(int i = 0; i < target.waypoints.Length; i ++)
				{
					EditorGUILayout.BeginHorizontal();
					if(ORKEditor.Button(new GUIContent("Remove", EditorContent.Instance.RemoveIcon), ORKEditor.W_SMALL_BUTTON))
					{
						// Stops drawing the list right after removal because the array was just shortened
						// and the loop index is no longer valid for this pass; drawing resumes on the
						// next repaint.
						ArrayHelper.RemoveAt(ref target.waypoints, i);
						EditorGUILayout.EndHorizontal();
						GUI.changed = true;
						break;
					}
					target.waypoints[i] = (GameObject)EditorGUILayout.ObjectField(target.waypoints[i], typeof(GameObject), true);
					EditorGUILayout.EndHorizontal();
				}
			}
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();
		
		if(ORKEditor.BeginFoldoutInspector(ref fold6, "Variable Settings"))
		{
			this.VariableConditions(target);
			EditorGUILayout.Separator();
			
			ORKEditor.BoldLabel("Set After Adding Combatant");
			this.VariableSetter(target);
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();
		
		if(ORKEditor.BeginFoldoutInspector(ref fold7, "Quest Conditions"))
		{
			EditorAutomation.Automate(target.questCondition, baseEditor);
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();
		
		// The component is marked dirty only when some control reported a change, so unchanged
		// redraws leave the scene untouched.
		if(GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
	#endregion
}
