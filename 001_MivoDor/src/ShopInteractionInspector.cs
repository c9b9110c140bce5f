/*
 * Draws the inspector for a ShopInteraction: a game-wide shop ID, the chosen shop and faction,
 * turn and start options, variable conditions and setters, and quest conditions. ShowSettings
 * records an undo step, runs BaseInit and draws three foldouts, each closed by EndFoldout. It then
 * marks the object dirty when a control changed.
 */
using System;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;
using UnityEditor;
using UnityEngine;

[CustomEditor(typeof(ShopInteraction))]
public class ShopInteractionInspector : BaseInspector
{
	public override void OnInspectorGUI()
	{
		ShowSettings (target as ShopInteraction);
	}
	
	private void ShowSettings (ShopInteraction target)
	{
		Undo.RecordObject (target, "Change to 'Shop Interaction' on " + target.name);

		// Setup
		BaseInit();

		// shop settings
		if (ORKEditor.BeginFoldoutInspector(ref fold1, "Shop Settings"))
		{
			EditorGUILayout.HelpBox("The shop's scene ID is used to keep track of shop's contents.\n" +
				"If shops share the same ID, their content will also be shared.\n" +
				"The scene ID is used game-wide, i.e. also in different scenes.", MessageType.Info);
			// An empty ID is replaced with a new GUID string on the first pass, so a shop shown
			// here without an ID gets one at once; the button replaces the ID on demand.
			if (target.shopSceneID == "" || ORKEditor.Button("Get New Scene ID", ORKEditor.WIDTH))
			{
				target.shopSceneID = System.Guid.NewGuid().ToString();
			}
			// The integer sceneID is forced to -1 on every pass, because this inspector edits only
			// the string ID.
			target.sceneID = -1;
			target.shopSceneID = EditorGUILayout.TextField(target.shopSceneID);

			EditorGUILayout.Separator();
			
			// shopID stores the index picked from the list of shop names.
			target.shopID = EditorGUILayout.Popup("Shop", target.shopID, ORK.Shops.GetNames(true));

			EditorGUILayout.Separator();
			
			target.turnToEvent = EditorGUILayout.Toggle ("Turn Player to Event", target.turnToEvent);
			target.turnToPlayer = EditorGUILayout.Toggle ("Turn Event to Player", target.turnToPlayer);
			
			EditorGUILayout.Separator();
			
			target.useFaction = EditorGUILayout.Toggle("Use Faction", target.useFaction);
			if(target.useFaction)
			{
				target.factionID = EditorGUILayout.Popup("Faction", target.factionID, ORK.Factions.GetNames(true));
			}
			
			EditorGUILayout.Separator();
			
			// start settings
			EventStartSettings(target);
		}
		ORKEditor.EndFoldout();
		
		if (ORKEditor.BeginFoldoutInspector(ref fold2, "Variable Settings"))
		{
			VariableConditions(target);
			
			EditorGUILayout.Separator();
			
			ORKEditor.BoldLabel("Set After Event");
			VariableSetter(target);
			
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();

		if (ORKEditor.BeginFoldoutInspector(ref this.fold7, "Quest Conditions"))
		{
			EditorAutomation.Automate(target.questCondition, baseEditor);
				
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();

		if (GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
}
