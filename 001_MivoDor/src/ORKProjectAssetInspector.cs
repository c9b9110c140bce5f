/*
 * Inspector for the ORK project data asset. A button opens the ORK editor window with this asset,
 * followed by a warning and the asset's save time and version.
 */
using System;
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Editor;

[CustomEditor(typeof(ORKProjectAsset))]
public class ORKProjectAssetInspector : BaseInspector
{
    public override void OnInspectorGUI()
    {
        if (GUILayout.Button("Open Project"))
        {
            // The asset is used for initialization only outside play mode or while ORK is not yet
            // initialized.
            ORKWindow.Init(target as ORKProjectAsset);
        }
        GUILayout.Label("Warning:\nThis asset contains your ORK project data.\nDon't mess with it!");
		EditorGUILayout.Separator();
        
		GUILayout.Label("Save Time: " + (target as ORKProjectAsset).SaveTime);
        GUILayout.Label("Version: " + (target as ORKProjectAsset).Version);

        if (GUI.changed)
        {
            EditorUtility.SetDirty(target);
        }
    }
}
