/*
 * Edits a RealTimeBattleArea. The first section has no fields and only explains the current mode.
 * The remaining sections edit variable conditions, variable setters and quest conditions in the
 * same layout as the random battle area inspector.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

[CustomEditor(typeof(RealTimeBattleArea))]
public class RealTimeBattleAreaInspector : BaseInspector
{
	public override void OnInspectorGUI()
	{
		this.ShowSettings(this.target as RealTimeBattleArea);
	}

	private void ShowSettings(RealTimeBattleArea target)
	{
		Undo.RecordObject(target, "Change to 'Real Time Battle Area' on " + target.name);
		
		this.BaseInit();

		if (ORKEditor.BeginFoldoutInspector(ref fold1, "Battle Settings"))
		{
			// IsSceneArea picks which help text to show. Going by the texts, a scene-wide area has
			// no trigger collider and a trigger area has one.
			if (target.IsSceneArea())
			{
				EditorGUILayout.HelpBox(
					"The real time battle starts when the player enters the scene and ends when the player leaves the scene.\nAdd a trigger (collider) to limit the real time battle to an area of the scene.",
					MessageType.Info);
			}
			else
			{
				EditorGUILayout.HelpBox(
					"The real time battle starts when the player enters the trigger and ends when the player leaves the trigger.\nRemove the trigger (collider) to enable real time battle for the whole scene.",
					MessageType.Info);
			}
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();

		if (ORKEditor.BeginFoldoutInspector(ref fold2, "Variable Settings"))
		{
			this.VariableConditions(target);
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Set After Leaving");
			// Setters listed here are labelled as applied after leaving, matching the layout of
			// the random battle area.
			this.VariableSetter(target);
			EditorGUILayout.Separator();

		}
		ORKEditor.EndFoldout();

		if (ORKEditor.BeginFoldoutInspector(ref fold7, "Quest Conditions"))
		{
			EditorAutomation.Automate(target.questCondition, this.baseEditor);
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();
		
		if (GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
}
