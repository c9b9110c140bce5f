/*
 * Draws a custom inspector for CameraEvent and keeps its flags consistent by switching off options
 * the chosen layout cannot use. The camera is either the main camera or found by name or tag.
 * Placement is either on a chosen object with its own field of view, or at a position picked from
 * ORK.CameraPositions. Object placement clears the event-object option and allows look-at, while
 * position placement clears look-at. Update position stays on only in the branches that show its
 * toggle, and fade interpolation is offered only when neither update position nor look-at is set.
 */
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;
using MivoDor;
using MivoDor.Behaviours;

/// <summary>
/// Camera event inspector.
/// </summary>
[CustomEditor(typeof(CameraEvent))]
public class CameraEventInspector : MivoDor.Editor.BaseInspector
{
	public override void OnInspectorGUI()
	{
		ShowSettings(this.target as CameraEvent);
	}
	
	/// <summary>
	/// Show the settings.
	/// </summary>
	private void ShowSettings(CameraEvent target)
	{
		Undo.RecordObject(target, "Change to 'Camera Event' on " + target.name);
		BaseInit();
		if (MivoDor.Editor.ORKEditor.BeginFoldoutInspector(ref this.fold1, "Camera Settings"))
		{
			MivoDor.Editor.ORKEditor.BoldLabel("Camera Settings");
			target.mainCamera = EditorGUILayout.Toggle("Use Main Camera", target.mainCamera, new GUILayoutOption[0]);
			if (!target.mainCamera)
			{
				target.cameraTag = EditorGUILayout.Toggle("Find With Tag", target.cameraTag, new GUILayoutOption[0]);
				target.cameraName = EditorGUILayout.TextField("Find Name/Tag", target.cameraName, new GUILayoutOption[0]);
			}
			target.inBlockedControls = EditorGUILayout.Toggle("In Blocked Controls", target.inBlockedControls, new GUILayoutOption[0]);
			EditorGUILayout.Separator();
			MivoDor.Editor.ORKEditor.BoldLabel("Camera Placement");
			target.onObject = EditorGUILayout.Toggle("On Object", target.onObject, new GUILayoutOption[0]);
			if (target.onObject)
			{
				target.placementObject = (GameObject)EditorGUILayout.ObjectField("Placement Object",
				                                                                 target.placementObject, typeof(GameObject), true);
				target.foV = EditorGUILayout.FloatField("Field of View", target.foV, new GUILayoutOption[0]);
			}
			else
			{
				target.camPosID = EditorGUILayout.Popup("Camera Position", target.camPosID,
					ORK.CameraPositions.GetNames(true));
				// Look-at is only offered for object placement, so it is cleared here, and the
				// fade section below reads this flag.
				target.lookAt = false;
			}
			target.resetPosition = EditorGUILayout.Toggle("Reset Position", target.resetPosition, new GUILayoutOption[0]);
			EditorGUILayout.Separator();
			MivoDor.Editor.ORKEditor.BoldLabel("Target Object");
			if (!target.onObject)
			{
				target.useEventObject = EditorGUILayout.Toggle("Use Event Object", target.useEventObject, new GUILayoutOption[0]);
				if (!target.useEventObject)
				{
					target.updatePosition = EditorGUILayout.Toggle("Update Position", target.updatePosition, new GUILayoutOption[0]);
				}
				else
				{
					// Using the event object shows no update-position toggle, so the flag is reset
					// rather than left hidden but set.
					target.updatePosition = false;
				}
			}
			else
			{
				target.useEventObject = false;
				target.lookAt = EditorGUILayout.Toggle("Look At", target.lookAt, new GUILayoutOption[0]);
				if (target.lookAt)
				{
					target.updatePosition = EditorGUILayout.Toggle("Update Position", target.updatePosition, new GUILayoutOption[0]);
				}
				else
				{
					target.updatePosition = false;
				}
			}
			// Example: object placement with look-at on skips this block and resets interpolate to
			// false, so an earlier interpolation choice is lost.
			if (!target.updatePosition && !target.lookAt)
			{
				EditorGUILayout.Separator();
				MivoDor.Editor.ORKEditor.BoldLabel("Fade Settings");
				target.interpolate = EditorGUILayout.Toggle("Interpolate", target.interpolate, new GUILayoutOption[0]);
				if (target.interpolate)
				{
					target.easeType = (EaseType)EditorGUILayout.EnumPopup("Interpolation", target.easeType);
					target.time = EditorGUILayout.FloatField("Time (s)", target.time, new GUILayoutOption[0]);
					// Negative durations typed into the field are clamped, so -1.5 becomes 0.
					if (target.time < 0f)
					{
						target.time = 0f;
					}
				}
			}
			else
			{
				target.interpolate = false;
			}
			EditorGUILayout.Separator();
		}
		MivoDor.Editor.ORKEditor.EndFoldout();
		if (GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
}
