/*
 * Draws the Unity inspector for a GameObjectManager in the same order as the component version:
 * undo record, BaseInit, an info box, the serialized gameObjects list, then EditorAutomation over
 * target.settings.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

[CustomEditor(typeof(GameObjectManager))]
public class GameObjectManagerInspector : BaseInspector
{
	SerializedProperty gameObjectsProperty;

	void OnEnable()
	{
		gameObjectsProperty = serializedObject.FindProperty("gameObjects");
		gameObjectsProperty.isExpanded = true;
	}
	public override void OnInspectorGUI()
	{
		ShowSettings(target as GameObjectManager);
	}
	
	void ShowSettings(GameObjectManager target)
	{
		Undo.RecordObject (target, "Change to 'Game Object Manager' on "+target.name);
		
		BaseInit();
		// Pulls the object's current state into serializedObject before the list is drawn, so
		// ApplyModifiedProperties later writes edits over current values.
		serializedObject.Update ();
			
		EditorGUILayout.HelpBox ("Enables or disables added game objects based on the defined conditions.\n" +
			"The game objects need to already be placed in your scenes.\n" +
			"The 'Game Object Manager' doesn't work if itself is disabled.", MessageType.Info);
		EditorGUILayout.PropertyField(gameObjectsProperty, true);

		EditorAutomation.Automate(target.settings, baseEditor);

		serializedObject.ApplyModifiedProperties ();
		if (GUI.changed)
		{
			EditorUtility.SetDirty (target);
		}
	}
}
