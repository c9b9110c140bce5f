/*
 * Draws the Unity inspector for a PointOfInterest: an info box on its use by the move AI, then
 * target.settings drawn through EditorAutomation. It holds no SerializedProperty and does not call
 * ApplyModifiedProperties.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

[CustomEditor(typeof(PointOfInterest))]
public class PointOfInterestInspector : BaseInspector 
{
	public override void OnInspectorGUI()
	{
		ShowSettings(target as PointOfInterest);
	}
	
	void ShowSettings(PointOfInterest target)
	{
		Undo.RecordObject (target, "Change to 'Point Of Interest' on "+target.name);
		
		BaseInit();
		
		EditorGUILayout.HelpBox ("Points of interest are used by combatants moving with the move AI.\n" +
			"Combatants can detect points of interest while moving between waypoints and move to them.\n" +
			"What happens at the point of interest is determined by the used game event, the combatant is used as " +
			"'Event Object' actor, the point of interest as 'Starting Object' actor.", MessageType.Info);
		
		EditorAutomation.Automate(target.settings, baseEditor);

		// GUI.changed is set when any control was edited during this GUI pass, and SetDirty then
		// marks the target so the change is saved.
		if (GUI.changed)
		{
			EditorUtility.SetDirty (target);
		}
	}
}
