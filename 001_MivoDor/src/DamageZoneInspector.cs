/*
 * Draws a custom inspector for DamageZone in three foldouts: damage, audio, and an optional game
 * event asset. Blocking damage replaces the damage factor field with a flying-text toggle. The
 * sound settings object exists only while Play Sound is on. It is created when first enabled,
 * drawn through EditorAutomation, and set to null once the toggle is off.
 */
using System;
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;
using MivoDor;
using MivoDor.Behaviours;

/// <summary>
/// Damage zone inspector.
/// </summary>
[CustomEditor(typeof(DamageZone))]
public class DamageZoneInspector : MivoDor.Editor.BaseInspector
{
	public override void OnInspectorGUI()
	{
		ShowSettings(this.target as DamageZone);
	}

	/// <summary>
	/// Shows the settings.
	/// </summary>
	/// <param name="target">Target.</param>
	private void ShowSettings(DamageZone target)
	{
		Undo.RecordObject(target, "Change to 'Damage Zone' on " + target.name);
		BaseInit();
		if (MivoDor.Editor.ORKEditor.BeginFoldoutInspector(ref this.fold1, "Damage Settings"))
		{
			target.blockDamage = EditorGUILayout.Toggle("Block Damage", target.blockDamage, new GUILayoutOption[0]);
			if (target.blockDamage)
			{
				// The damage factor is hidden in this branch but keeps its last value on the
				// component.
				target.showBlockNotification = EditorGUILayout.Toggle("Show Flying Text", target.showBlockNotification, new GUILayoutOption[0]);
			}
			else
			{
				target.damageFactor = EditorGUILayout.FloatField("Damage Factor", target.damageFactor, new GUILayoutOption[0]);
			}
			target.flyingTextAtObject = EditorGUILayout.Toggle("Flying Text At Object", target.flyingTextAtObject, new GUILayoutOption[0]);
			EditorGUILayout.Separator();
		}
		MivoDor.Editor.ORKEditor.EndFoldout();
		if (MivoDor.Editor.ORKEditor.BeginFoldoutInspector(ref this.fold2, "Audio Settings"))
		{
			target.playSound = EditorGUILayout.Toggle("Play Sound", target.playSound, new GUILayoutOption[0]);
			if (target.playSound)
			{
				if (target.sound == null)
				{
					target.sound = new PlayAudioCombatantForComponent();
				}
				// The nested sound settings are drawn generically from the object, with this
				// inspector's baseEditor passed along.
				MivoDor.Editor.EditorAutomation.Automate(target.sound, this.baseEditor);
			}
			else if (target.sound != null)
			{
				target.sound = null;
			}
			EditorGUILayout.Separator();
		}
		MivoDor.Editor.ORKEditor.EndFoldout();
		if (MivoDor.Editor.ORKEditor.BeginFoldoutInspector(ref this.fold3, "Game Event Settings"))
		{
			EditorGUILayout.HelpBox("You can optionally start a game event upon damage.", MessageType.Info);
			// The final false argument disallows scene objects, so only an ORKGameEvent asset can
			// be assigned here.
			target.eventAsset = (ORKGameEvent)EditorGUILayout.ObjectField("Event Asset", target.eventAsset, typeof(ORKGameEvent), false, new GUILayoutOption[0]);
			EditorGUILayout.Separator();
		}
		MivoDor.Editor.ORKEditor.EndFoldout();
		if (GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
}
