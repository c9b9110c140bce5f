/*
 * Inspector for a battle end event asset. A button opens the asset in the ORK editor window, and
 * the asset's save time and version are shown as labels.
 */
using System;
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Editor;

[CustomEditor(typeof(ORKBattleEndEvent))]
public class ORKBattleEndEventInspector : BaseInspector
{
    public override void OnInspectorGUI()
    {
        if (GUILayout.Button("Edit Battle End Event"))
        {
            // Init also initializes ORK from the project asset when needed.
            ORKWindow.Init(target as ORKEventAsset);
        }
        EditorGUILayout.Separator();
        GUILayout.Label("Save Time: " + (target as ORKEventAsset).SaveTime);
        GUILayout.Label("Version: " + (target as ORKEventAsset).Version);

        if (GUI.changed)
        {
            EditorUtility.SetDirty(target);
        }
    }
}
