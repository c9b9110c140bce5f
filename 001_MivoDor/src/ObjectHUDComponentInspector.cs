/*
 * Draws the Inspector for an ObjectHUDComponent by handing its settings to EditorAutomation. The
 * target is recorded for Undo first and marked dirty when any control changed.
 */
using System;
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Editor;
using MivoDor.Behaviours;

[CustomEditor(typeof(ObjectHUDComponent))]
public class ObjectHUDComponentInspector : BaseInspector
{
	#region Functions
	public override void OnInspectorGUI()
	{
		ShowSettings(base.target as ObjectHUDComponent);
	}

	void ShowSettings(ObjectHUDComponent target)
	{
		Undo.RecordObject(target, "Change to 'Object HUD Component' on "+target.name);
		this.BaseInit();
		
		EditorAutomation.Automate(target.settings, baseEditor);
		
		if(GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
	#endregion
}
