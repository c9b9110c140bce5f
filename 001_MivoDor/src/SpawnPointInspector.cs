/*
 * Draws the inspector for a SpawnPoint: its numeric spawn ID, placement options and optional
 * ground placement. ShowSettings records an undo step, runs BaseInit and gives the point a new
 * scene ID if it still holds -1. It then draws the spawn foldout and marks the object dirty on
 * change.
 */
using MivoDor.Behaviours;
using MivoDor.Editor;
using UnityEditor;
using UnityEngine;

[CustomEditor(typeof(SpawnPoint))]
public class SpawnPointInspector : BaseInspector
{
	public override void OnInspectorGUI ()
	{
		ShowSettings(target as SpawnPoint);
	}

	private void ShowSettings (SpawnPoint target)
	{
		Undo.RecordObject(target, "Change to 'Spawn Point' on " + target.name);

		// Setup
		BaseInit();
		
		// This check runs before the foldout, so an unassigned point gets an ID even while the
		// foldout is collapsed.
		if(target.sceneID == -1)
		{
			SceneObjectHelper.SetNextSceneID<SpawnPoint>(target);
		}

		// spawn settings
		if (ORKEditor.BeginFoldoutInspector(ref fold1, "Spawn Settings"))
		{
			if(target.sceneID == -1 || ORKEditor.Button("Get New Spawn ID", ORKEditor.WIDTH))
			{
				SceneObjectHelper.SetNextSceneID<SpawnPoint>(target);
			}
			if(ORKEditor.Button("Reset All IDs", ORKEditor.WIDTH))
			{
				SceneObjectHelper.ResetAllSceneIDs<SpawnPoint>();
			}
			target.sceneID = EditorGUILayout.IntField("Spawn ID", target.sceneID);
			// Negative input is raised to 0, so typing -5 stores 0 and the -1 marker never stays
			// after this field.
			if(target.sceneID < 0)
			{
				target.sceneID = 0;
			}
			
			EditorGUILayout.Separator();
			
			ORKEditor.BoldLabel("Placement");
			target.useYRotation = EditorGUILayout.Toggle("Use Y Rotation", target.useYRotation);
			target.useScale = EditorGUILayout.Toggle("Use Scale", target.useScale);

			EditorGUILayout.Separator();

			ORKEditor.BoldLabel("Place On Ground");
			target.onGround = EditorGUILayout.Toggle("Place On Ground", target.onGround);
			if(target.onGround)
			{
				target.distance = EditorGUILayout.FloatField("Distance", target.distance);
				ORKEditor.LayerMaskField("Layer Mask", ref target.layerMask, GUILayout.ExpandWidth(true));
			}

			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();


		if (GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
}
