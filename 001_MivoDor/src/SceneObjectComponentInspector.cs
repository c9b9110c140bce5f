/*
 * Draws a custom inspector for SceneObjectComponent: a scene object popup, a list of custom text
 * codes, destroy and variable conditions, and quest conditions, each in its own foldout. Each text
 * code holds one string per entry in ORK.Languages. Every pass resizes any code whose array length
 * differs before it is drawn. Nested condition objects are drawn by EditorAutomation rather than
 * field by field. Undo is recorded before editing, and the component is marked dirty whenever the
 * GUI changed.
 */
using System;
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;
using MivoDor;
using MivoDor.Behaviours;

/// <summary>
/// Scene object component inspector.
/// </summary>
[CustomEditor(typeof(SceneObjectComponent))]
public class SceneObjectComponentInspector : MivoDor.Editor.BaseInspector
{
	public override void OnInspectorGUI()
	{
		ShowSettings(this.target as SceneObjectComponent);
	}

	/// <summary>
	/// Show the settings.
	/// </summary>
	private void ShowSettings(SceneObjectComponent target)
	{
		Undo.RecordObject(target, "Change to 'Scene Object Component' on " + target.name);
		BaseInit();
		if (MivoDor.Editor.ORKEditor.BeginFoldoutInspector(ref this.fold1, "Object Settings"))
		{
			target.sceneObjectID = EditorGUILayout.Popup("Scene Object", target.sceneObjectID, ORK.GetTypedNames(ORKDataType.SceneObject, true), new GUILayoutOption[0]);
			EditorGUILayout.Separator();
		}
		MivoDor.Editor.ORKEditor.EndFoldout();
		if (MivoDor.Editor.ORKEditor.BeginFoldoutInspector(ref this.fold3, "Custom Text Codes"))
		{
			if (MivoDor.Editor.ORKEditor.Button(new GUIContent("Add Text Code", MivoDor.Editor.EditorContent.Instance.AddIcon), new GUILayoutOption[] { MivoDor.Editor.ORKEditor.WIDTH }))
			{
				// New codes are built with the current language count, so they already pass the
				// resize check below.
				ArrayHelper.Add<SceneObjectTextCode>(
					ref target.customTextCode, new SceneObjectTextCode(ORK.Languages.Count));
			}
			for (int i = 0; i < target.customTextCode.Length; i++)
			{
				EditorGUILayout.BeginVertical(MivoDor.Editor.EditorContent.Instance.BoxStyle, new GUILayoutOption[0]);
				if (MivoDor.Editor.ORKEditor.Button(new GUIContent("Remove", MivoDor.Editor.EditorContent.Instance.RemoveIcon), new GUILayoutOption[] { MivoDor.Editor.ORKEditor.W_SMALL_BUTTON }))
				{
					// The method returns right after the removal, so this branch closes its own
					// vertical group and foldout and marks the object dirty, because the later
					// foldouts and the final GUI.changed check are skipped this pass.
					ArrayHelper.RemoveAt<SceneObjectTextCode>(ref target.customTextCode, i);
					EditorGUILayout.EndVertical();
					MivoDor.Editor.ORKEditor.EndFoldout();
					EditorUtility.SetDirty(target);
					return;
				}
				// Keeps existing texts by index and fills new slots with empty strings. For
				// example, two values with three languages become [a, b, ""], while with one
				// language only the first value is kept.
				if (target.customTextCode[i].value.Length != ORK.Languages.Count)
				{
					string[] oldValues = target.customTextCode[i].value;
					target.customTextCode[i].value = new string[ORK.Languages.Count];
					for (int k = 0; k < target.customTextCode[i].value.Length; k++)
					{
						if (k < oldValues.Length)
						{
							target.customTextCode[i].value[k] = oldValues[k];
						}
						else
						{
							target.customTextCode[i].value[k] = "";
						}
					}
				}
				MivoDor.Editor.EditorAutomation.Automate(target.customTextCode[i], this.baseEditor);
				EditorGUILayout.EndVertical();
			}
			EditorGUILayout.Separator();
		}
		MivoDor.Editor.ORKEditor.EndFoldout();
		if (MivoDor.Editor.ORKEditor.BeginFoldoutInspector(ref this.fold2, "Variable Conditions"))
		{
			target.autoDestroy = EditorGUILayout.Toggle("Auto Destroy", target.autoDestroy, new GUILayoutOption[0]);
			if (target.autoDestroy)
			{
				target.repeatDestroy = EditorGUILayout.Toggle("Repeat Check", target.repeatDestroy, new GUILayoutOption[0]);
				// The check interval is shown only when the destroy check repeats, but its stored
				// value is kept either way.
				if (target.repeatDestroy)
				{
					target.destroyCheckTime = EditorGUILayout.FloatField("Check Every (s)", target.destroyCheckTime, new GUILayoutOption[0]);
				}
			}
			EditorGUILayout.Separator();
			target.checkObjectVariables = EditorGUILayout.Toggle("Check Object Variables", target.checkObjectVariables, new GUILayoutOption[0]);
			MivoDor.Editor.EditorAutomation.Automate(target.variableCondition, this.baseEditor);
			EditorGUILayout.Separator();
		}
		MivoDor.Editor.ORKEditor.EndFoldout();
		if (MivoDor.Editor.ORKEditor.BeginFoldoutInspector(ref this.fold4, "Quest Conditions"))
		{
			MivoDor.Editor.EditorAutomation.Automate(target.questCondition, this.baseEditor);
			EditorGUILayout.Separator();
		}
		MivoDor.Editor.ORKEditor.EndFoldout();
		if (GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
}
