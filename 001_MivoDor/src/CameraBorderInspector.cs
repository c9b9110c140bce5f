/*
 * Draws a custom Unity inspector for CameraBorder components and edits their fields directly
 * inside one foldout. OnInspectorGUI casts the inspected object and hands it to ShowSettings.
 * ShowSettings records an undo step before any field is written, draws the controls, and marks the
 * object dirty afterwards if a control changed.
 */
using UnityEngine;
using UnityEditor;
using MivoDor.Behaviours;
using MivoDor.Editor;

[CustomEditor(typeof(CameraBorder))]
public class CameraBorderInspector : BaseInspector
{
	public override void OnInspectorGUI()
	{
		this.ShowSettings(this.target as CameraBorder);
	}

	private void ShowSettings(CameraBorder target)
	{
		Undo.RecordObject(target, "Change to 'Camera Border' on " + target.name);

		this.BaseInit();

		if (ORKEditor.BeginFoldoutInspector(ref fold1, "Camera Border Settings"))
		{
			target.useBorderHeight = EditorGUILayout.Toggle("Use Border Height", target.useBorderHeight);
			EditorGUILayout.Separator();

			target.setRotation = EditorGUILayout.Toggle("Set Rotation", target.setRotation);
			if (target.setRotation)
			{
				target.rotation = EditorGUILayout.FloatField("Rotation", target.rotation);
				// Rotation input blocking is forced off whenever a fixed rotation is set, so the
				// two options are never both active and the block toggle is hidden.
				target.blockRotationInput = false;
			}
			else
			{
				target.blockRotationInput = EditorGUILayout.Toggle("Block Rotation Input", target.blockRotationInput);
			}

			target.blockPanning = EditorGUILayout.Toggle("Block Panning", target.blockPanning);
			target.blockZooming = EditorGUILayout.Toggle("Block Zooming", target.blockZooming);
			EditorGUILayout.Separator();

			target.setPadding = EditorGUILayout.Toggle("Set Padding", target.setPadding);
			// Padding values are edited only while Set Padding is on; the stored Vector4 is kept
			// when it is switched off.
			if (target.setPadding)
			{
				target.positionPadding = EditorGUILayout.Vector4Field("Position Padding", target.positionPadding);
			}
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();

		// SetDirty runs only when a control reported a change in this pass, so plain repaints
		// don't mark the object as modified.
		if (GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
}
