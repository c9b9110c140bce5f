/*
 * Draws a custom Unity inspector for AreaComponent and writes each edited value straight back into
 * the component. OnInspectorGUI hands the target to ShowSettings. ShowSettings records an undo
 * step first, then draws one foldout of area and start-by fields, and finally marks the object
 * dirty if any control reported a change. The "Start by Other" toggle decides whether a
 * start-object check exists at all. The check is created when the toggle is turned on and set to
 * null when it is off, so its component list is only edited while the toggle is on.
 */
using System;
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;
using MivoDor;
using MivoDor.Behaviours;

/// <summary>
/// Area component inspector.
/// </summary>
[CustomEditor(typeof(AreaComponent))]
public class AreaComponentInspector : MivoDor.Editor.BaseInspector
{
	public override void OnInspectorGUI()
	{
		ShowSettings(this.target as AreaComponent);
	}
	
	/// <summary>
	/// Show the settings.
	/// </summary>
	private void ShowSettings(AreaComponent target)
	{
		// Recording before any field is assigned lets undo restore the values as they were at the
		// start of this GUI pass.
		Undo.RecordObject(target, "Change to 'Area Component' on " + target.name);
		BaseInit();
		if (MivoDor.Editor.ORKEditor.BeginFoldoutInspector(ref this.fold1, "Area Settings"))
		{
			// The old ID is kept so the auto name is refreshed only when the popup picks a
			// different area, not on every repaint.
			int oldID = target.areaID;
			target.areaID = EditorGUILayout.Popup("Area", target.areaID, ORK.GetTypedNames(ORKDataType.Areas, true), new GUILayoutOption[0]);
			target.show = EditorGUILayout.Toggle("Show Notification", target.show, new GUILayoutOption[0]);
			target.autoName = EditorGUILayout.Toggle("Auto Name Object", target.autoName, new GUILayoutOption[0]);
			if (target.autoName && oldID != target.areaID)
			{
				target.SetAutoName();
			}
			EditorGUILayout.Separator();
			MivoDor.Editor.ORKEditor.BoldLabel("Start By Settings");
			target.startByCollider = EditorGUILayout.Toggle("Start By Collider", target.startByCollider, new GUILayoutOption[0]);
			target.startByTrigger = EditorGUILayout.Toggle("Start By Trigger", target.startByTrigger, new GUILayoutOption[0]);
			target.startByRootObject = EditorGUILayout.Toggle("Start By Root Object", target.startByRootObject, new GUILayoutOption[0]);
			// The help text reads useOtherObject before its toggle is drawn, so after a click the
			// message only changes on the next inspector pass.
			if (target.useOtherObject)
			{
				EditorGUILayout.HelpBox("Entering the area will be started by other objects.\nYou can check the object by name or tag, and if defined components are attached.", MessageType.Info);
			}
			else
			{
				EditorGUILayout.HelpBox("Entering the area will be started by the player.", MessageType.Info);
			}
			target.useOtherObject = EditorGUILayout.Toggle("Start by Other", target.useOtherObject, new GUILayoutOption[0]);
			if (target.useOtherObject)
			{
				if (target.startObjectCheck == null)
				{
					target.startObjectCheck = new EventStartObject();
				}
				target.startObjectCheck.checkName = EditorGUILayout.Toggle("Check Name/Tag", target.startObjectCheck.checkName, new GUILayoutOption[0]);
				if (target.startObjectCheck.checkName)
				{
					target.startObjectCheck.isTag = EditorGUILayout.Toggle("Is Tag", target.startObjectCheck.isTag, new GUILayoutOption[0]);
					target.startObjectCheck.name = EditorGUILayout.TextField("Name/Tag", target.startObjectCheck.name, new GUILayoutOption[0]);
				}
				if (MivoDor.Editor.ORKEditor.Button(new GUIContent("Add Component Check", MivoDor.Editor.EditorContent.Instance.AddIcon), new GUILayoutOption[] { MivoDor.Editor.ORKEditor.WIDTH }))
				{
					// Appends an empty string, which then shows as an empty text field in the loop
					// below for the user to fill in.
					ArrayHelper.Add<string>(ref target.startObjectCheck.components, "");
				}
				for (int i = 0; i < target.startObjectCheck.components.Length; i++)
				{
					EditorGUILayout.BeginHorizontal(new GUILayoutOption[0]);
					if (MivoDor.Editor.ORKEditor.Button(new GUIContent("Remove", MivoDor.Editor.EditorContent.Instance.RemoveIcon), new GUILayoutOption[] { MivoDor.Editor.ORKEditor.W_SMALL_BUTTON }))
					{
						// This closes the horizontal group it opened, keeping the layout calls
						// paired, and leaves the loop so the shortened array is drawn fresh on the
						// next pass.
						ArrayHelper.RemoveAt<string>(ref target.startObjectCheck.components, i);
						EditorGUILayout.EndHorizontal();
						break;
					}
					target.startObjectCheck.components[i] = EditorGUILayout.TextField(target.startObjectCheck.components[i], new GUILayoutOption[0]);
					EditorGUILayout.EndHorizontal();
				}
			}
			else
			{
				target.startObjectCheck = null;
			}
			EditorGUILayout.Separator();
		}
		MivoDor.Editor.ORKEditor.EndFoldout();
		// GUI.changed is set by any control edited during this pass, and SetDirty then marks the
		// component so the change is kept.
		if (GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
}
