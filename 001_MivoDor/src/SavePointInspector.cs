/*
 * Draws the Unity inspector for a SavePoint component. The pass records an undo step, then draws
 * start settings, save type, variable and quest sections, and marks the object dirty after any
 * change.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

[CustomEditor(typeof(SavePoint))]
public class SavePointInspector : BaseInspector
{
	public override void OnInspectorGUI()
	{
		this.ShowSettings(this.target as SavePoint);
	}

	private void ShowSettings(SavePoint target)
	{
		// Recorded before any edit, so each inspector pass can be undone in one step.
		Undo.RecordObject(target, "Change to 'Save Point' on " + target.name);
		this.BaseInit();

		if (ORKEditor.BeginFoldoutInspector(ref this.fold1, "Save Point Settings"))
		{
			this.EventStartSettings(target);

			EditorGUILayout.Separator();
			target.savePointType = (SavePointType)EditorGUILayout.EnumPopup("Save Point Type", target.savePointType);
			target.destroyAfter = EditorGUILayout.Toggle("Destroy After Use", target.destroyAfter);

			EditorGUILayout.Separator();
		}
        ORKEditor.EndFoldout();

        if (ORKEditor.BeginFoldoutInspector(ref this.fold2, "Variable Settings"))
        {
			this.VariableConditions(target);
			
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Set When Saving");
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

		// Without marking the component dirty, edits made in the inspector would not be saved.
		if (GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
}
