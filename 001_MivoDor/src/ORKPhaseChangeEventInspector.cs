/*
 * Shows a button that opens ORKWindow for the selected ORKPhaseChangeEvent, plus read-only labels
 * for its save time and version, instead of editing fields in place.
 */
using UnityEditor;
using MivoDor;

/// <summary>
/// The phase change event inspector.
/// </summary>
[CustomEditor(typeof(ORKPhaseChangeEvent))]
public class ORKPhaseChangeEventInspector : MivoDor.Editor.BaseInspector
{
	public override void OnInspectorGUI()
	{
		if (UnityEngine.GUILayout.Button("Edit Phase Change Event"))
		{
			ORKWindow.Init(this.target as ORKPhaseChangeEvent);
		}
		EditorGUILayout.Separator();
		UnityEngine.GUILayout.Label("Save Time: " + (this.target as ORKPhaseChangeEvent).SaveTime);
		UnityEngine.GUILayout.Label("Version: " + (this.target as ORKPhaseChangeEvent).Version);
		if (UnityEngine.GUI.changed)
		{
			EditorUtility.SetDirty(this.target);
		}
	}
}
