/*
 * Draws the Unity inspector for an InteractionController. In play mode it shows the count of
 * available interactions. A help box describes the selection mode and is drawn before the toggle,
 * so its text matches the value held at the start of this pass. The height and offset options
 * appear only when the nearest interaction is used, and any change marks the component dirty so it
 * is saved.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

[CustomEditor(typeof(InteractionController))]
public class InteractionControllerInspector : BaseInspector 
{
	public override void OnInspectorGUI ()
	{
		ShowSettings((target as InteractionController));
	}
	
	/// <summary>
	/// Creates the interaction controller inspector.
	/// </summary>
	/// <param name="target">Target.</param>
	private void ShowSettings(InteractionController target)
	{
		this.BaseInit();

		// AvailableCount is read only in play mode, where the controller is running.
		if (Application.isPlaying)
		{
			ORKEditor.Label("Available Interactions: " + target.AvailableCount);

			EditorGUILayout.Separator();
		}

		if (target.interactWithNearest)
		{
			EditorGUILayout.HelpBox("The interaction nearest to the interaction controller's position + offset is used.\nThe position offset is in local space.", 
			                        MessageType.Info, true);
		}
		else
		{
			EditorGUILayout.HelpBox("The first interaction that entered the interaction controller is used.", 
			                        MessageType.Info, true);
		}
		target.interactWithNearest = EditorGUILayout.Toggle("Interact With Nearest", target.interactWithNearest);

		if (target.interactWithNearest)
		{
			target.nearestIgnoreHeightDistance = EditorGUILayout.Toggle("Ignore Height Distance", target.nearestIgnoreHeightDistance);
			target.nearestOffset = EditorGUILayout.Vector3Field("Position Offset", target.nearestOffset);
		}
		
		EditorGUILayout.Separator();
		
		// Marking the target dirty makes Unity save the edited fields.
		if (GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
}
