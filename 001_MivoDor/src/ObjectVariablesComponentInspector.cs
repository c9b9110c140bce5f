/*
 * Edits an ObjectVariablesComponent: whether its variables are local or shared through a game-wide
 * object ID, and which initial variables it has. In play mode it also lists the live variables
 * held by the component's handler. The usual flow applies: an undo record first, then the foldout
 * sections, then the target is marked dirty when GUI.changed is set.
 */
using UnityEngine;
using UnityEditor;
using System.Collections.Generic;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;
using System;

[CustomEditor(typeof(ObjectVariablesComponent))]
public class ObjectVariablesComponentInspector : BaseInspector
{
	public override void OnInspectorGUI()
	{
		this.ShowSettings(this.target as ObjectVariablesComponent);
	}

	private void ShowSettings(ObjectVariablesComponent target)
	{
		Undo.RecordObject(target, "Change to 'ORK OBject Variables' on " + target.name);

		ORKEditor.BoldLabel("ORK Object Variables");
		this.BaseInit();

		if (ORKEditor.BeginFoldoutInspector(ref fold1, "Variable Settings"))
		{
			target.localVariables = EditorGUILayout.Toggle("Local Variables", target.localVariables);
			if (target.localVariables)
			{
				EditorGUILayout.HelpBox(
					"Local variables are only available as long as the object exists and can't be shared between multiple objects.",
					MessageType.Info);
			}
			else
			{
				EditorGUILayout.HelpBox(
					"The object ID is used to keep track of object variables.\n" +
					"If game objects share the same ID, their variables will also be shared.\n" +
					"The object ID is used game-wide, i.e. also in different scenes.",
					MessageType.Info);
				// A fresh GUID is assigned when the button is pressed or when the ID is empty, so
				// shared mode never shows an empty ID. For example, switching Local Variables off
				// on a new component fills in an ID at once.
				if (ORKEditor.Button("Get New Object ID", ORKEditor.WIDTH) ||
					target.objectID == "")
				{
					target.objectID = Guid.NewGuid().ToString();
				}
				// In shared mode sceneID is set to -1 on every repaint, whatever value it held
				// before.
				target.sceneID = -1;
				// The text field comes after the button, so a newly generated GUID appears in the
				// same pass and can still be edited by hand.
				target.objectID = EditorGUILayout.TextField(target.objectID);
			}
			EditorGUILayout.Separator();

		}
		ORKEditor.EndFoldout();

		if (ORKEditor.BeginFoldoutInspector(ref fold2, "Initial Variables"))
		{
			target.alwaysInitialize = EditorGUILayout.Toggle("Always Initialize", target.alwaysInitialize);
			EditorAutomation.Automate(target.initialVariables, this.baseEditor);
			EditorGUILayout.Separator();

		}
		ORKEditor.EndFoldout();

		if (Application.isPlaying)
		{
			if (ORKEditor.BeginFoldoutInspector(ref fold3, "Variables"))
			{
				// The runtime handler is fetched from the component, and its string, bool, float
				// and Vector3 variables are listed by key, the same way the global variables are
				// listed.
				VariableHandler v = target.GetHandler();

				ORKEditor.BoldLabel("String Variables");
				List<string> keys = v.GetStringKeys();
				for(int i = 0; i < keys.Count; ++i)
				{
					GUILayout.Label(keys[i] + ": " + v.GetString(keys[i]));
				}
				EditorGUILayout.Separator();

				ORKEditor.BoldLabel("bool Variables");
				keys = v.GetBoolKeys();
				for (int i = 0; i < keys.Count; ++i)
				{
					GUILayout.Label(keys[i] + ": " + v.GetBool(keys[i]));
				}
				EditorGUILayout.Separator();

				ORKEditor.BoldLabel("float Variables");
				keys = v.GetFloatKeys();
				for (int i = 0; i < keys.Count; ++i)
				{
					GUILayout.Label(keys[i] + ": " + v.GetFloat(keys[i]));
				}
				EditorGUILayout.Separator();

				ORKEditor.BoldLabel("Vector3 Variables");
				keys = v.GetVector3Keys();
				for (int i = 0; i < keys.Count; ++i)
				{
					GUILayout.Label(keys[i] + ": " + v.GetVector3(keys[i]));
				}
				EditorGUILayout.Separator();
			}
			ORKEditor.EndFoldout();
		}

		if (GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
}
