/*
 * Draws the Unity inspector for a ComponentManager: undo is recorded and BaseInit runs, then an
 * info box, the serialized components list, and target.settings passed with baseEditor to
 * EditorAutomation.Automate. The object is marked dirty when the GUI changed.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

[CustomEditor(typeof(ComponentManager))]
public class ComponentManagerInspector : BaseInspector
{
	SerializedProperty componentsProperty;

	void OnEnable()
	{
		componentsProperty = serializedObject.FindProperty("components");
		// Opens the list foldout each time the inspector is enabled.
		componentsProperty.isExpanded = true;
	}

	public override void OnInspectorGUI()
	{
		ShowSettings(target as ComponentManager);
	}

	void ShowSettings(ComponentManager target)
	{
		// Recorded before any field is drawn, so edits made below can be undone.
		Undo.RecordObject (target, "Change to 'Component Manager' on "+target.name);
		
		BaseInit();
			
		EditorGUILayout.HelpBox ("Enables or disables added components based on the defined conditions.\n" +
			"The 'Component Manager' doesn't work if itself is disabled.", MessageType.Info);
		EditorGUILayout.PropertyField(componentsProperty, true);

		EditorAutomation.Automate(target.settings, baseEditor);
		
		serializedObject.ApplyModifiedProperties ();
		if (GUI.changed)
		{
			EditorUtility.SetDirty (target);
		}
	}
}
