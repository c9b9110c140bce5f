/*
 * Shows a read-only runtime view of the global ORK game state in the inspector of an ORKHandler.
 * Nothing on the target is edited. Each repaint reads the pause and control flags and the global
 * variable store again, so the shown values follow play mode live. Outside play mode only a short
 * notice is drawn.
 */
using UnityEngine;
using UnityEditor;
using System.Collections.Generic;
using MivoDor;
using MivoDor.Editor;

[CustomEditor(typeof(ORKHandler))]
public class ORKHandlerInspector : BaseInspector
{
	public override void OnInspectorGUI()
	{
		this.BaseInit();

		// The game state is queried only in play mode; in edit mode the else branch draws a single
		// hint label instead.
		if (Application.isPlaying)
		{
			if (ORKEditor.BeginFoldoutInspector(ref fold1, "Controls/States"))
			{
				ORKEditor.Label("Game Paused: " + ORK.Game.Paused);
				ORKEditor.Label("Player Control Blocked: " + ORK.Control.Blocked);
				ORKEditor.Label("Camera Control Blocked: " + ORK.Control.CameraBlocked);
				ORKEditor.Label("Control Maps Blocked: " + ORK.Control.ControlMapsBlocked);
				ORKEditor.Label("Menu Blocked: " + ORK.Control.MenuBlocked);
				ORKEditor.Label("Can Interact: " + ORK.Control.CanInteract);
				ORKEditor.Label("Changing Scene: " + ORK.Control.ChangingScene);
				ORKEditor.Label("In Event: " + ORK.Control.InEvent);
				ORKEditor.Label("In Menu: " + ORK.Control.InMenu);
				ORKEditor.Label("In Shop: " + ORK.Control.InShop);
				ORKEditor.Label("In Battle: " + ORK.Control.InBattle);
				EditorGUILayout.Separator();
			}
			ORKEditor.EndFoldout();

			// This section uses fold3 for its foldout state, separate from the fold1 state of the
			// controls section above.
			if (ORKEditor.BeginFoldoutInspector(ref fold3, "Variables"))
			{
				ORKEditor.BoldLabel("String Variables");
				// Each variable type has its own key list, and every value is looked up by its key
				// and drawn as "key: value". An empty list draws only the bold heading and a
				// separator.
				List<string> keys = ORK.Game.Variables.GetStringKeys();
				for(int i = 0; i < keys.Count; ++i)
				{
					GUILayout.Label(keys[i] + ": " + ORK.Game.Variables.GetString(keys[i]));
				}
				EditorGUILayout.Separator();

				ORKEditor.BoldLabel("bool Variables");
				keys = ORK.Game.Variables.GetBoolKeys();
				for (int i = 0; i < keys.Count; ++i)
				{
					GUILayout.Label(keys[i] + ": " + ORK.Game.Variables.GetBool(keys[i]));
				}
				EditorGUILayout.Separator();

				ORKEditor.BoldLabel("float Variables");
				keys = ORK.Game.Variables.GetFloatKeys();
				for (int i = 0; i < keys.Count; ++i)
				{
					GUILayout.Label(keys[i] + ": " + ORK.Game.Variables.GetFloat(keys[i]));
				}
				EditorGUILayout.Separator();

				ORKEditor.BoldLabel("Vector3 Variables");
				keys = ORK.Game.Variables.GetVector3Keys();
				for (int i = 0; i < keys.Count; ++i)
				{
					GUILayout.Label(keys[i] + ": " + ORK.Game.Variables.GetVector3(keys[i]));
				}
				EditorGUILayout.Separator();
			}
			ORKEditor.EndFoldout();
		}
		else
		{
			GUILayout.Label("Shows information while playing.");
		}
		EditorGUILayout.Separator();
	}
}
