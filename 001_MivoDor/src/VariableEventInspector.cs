/*
 * Draws a custom inspector for VariableEvent, using helper calls for start settings, variable
 * conditions and variable changes, then quest conditions through EditorAutomation. Which repeat
 * and deactivate options appear depends on the start type, and the component is marked dirty after
 * any GUI change.
 */
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

/// <summary>
/// Variable event inspector.
/// </summary>
[CustomEditor(typeof(VariableEvent))]
public class VariableEventInspector : MivoDor.Editor.BaseInspector
{
	public override void OnInspectorGUI()
	{
		ShowSettings(this.target as VariableEvent);
	}

	/// <summary>
	/// Show the settings.
	/// </summary>
	private void ShowSettings(VariableEvent target)
	{
		Undo.RecordObject(target, "Change to 'Variable Event' on " + target.name);
		BaseInit();
		if (MivoDor.Editor.ORKEditor.BeginFoldoutInspector(ref this.fold1, "Event Settings"))
		{
			EventStartSettings(target);
			// Repeat is offered only for interact starts, and deactivate-after appears only when
			// the event is not an interact event set to repeat. For example, interact with repeat
			// on hides deactivate-after, but its stored value stays.
			if (target.startType == EventStartType.Interact)
			{
				target.repeatExecution = EditorGUILayout.Toggle("Repeat Event", target.repeatExecution, new GUILayoutOption[0]);
			}
			if (target.startType != EventStartType.Interact || !target.repeatExecution)
			{
				target.deactivateAfter = EditorGUILayout.Toggle("Deactivate After Event", target.deactivateAfter, new GUILayoutOption[0]);
			}
			EditorGUILayout.Separator();
			// Neither time field is clamped here, so negative values are saved as typed.
			target.timeBefore = EditorGUILayout.FloatField("Start After (s)", target.timeBefore, new GUILayoutOption[0]);
			target.timeAfter = EditorGUILayout.FloatField("Reenable After (s)", target.timeAfter, new GUILayoutOption[0]);
		}
		MivoDor.Editor.ORKEditor.EndFoldout();
		if (MivoDor.Editor.ORKEditor.BeginFoldoutInspector(ref this.fold2, "Variable Settings"))
		{
			VariableConditions(target);
			EditorGUILayout.Separator();
			MivoDor.Editor.ORKEditor.BoldLabel("Change Variables");
			VariableSetter(target);
			EditorGUILayout.Separator();
		}
		MivoDor.Editor.ORKEditor.EndFoldout();
		if (MivoDor.Editor.ORKEditor.BeginFoldoutInspector(ref this.fold7, "Quest Conditions"))
		{
			EditorAutomation.Automate(target.questCondition, this.baseEditor);
			EditorGUILayout.Separator();
		}
		MivoDor.Editor.ORKEditor.EndFoldout();
		if (GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
}
