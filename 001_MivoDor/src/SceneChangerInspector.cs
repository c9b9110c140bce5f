/*
 * Draws the inspector for a SceneChanger: its list of target scenes, start settings, an optional
 * audio clip, which scene data to remove, screen fades, variable conditions and setters, and quest
 * conditions. OnInspectorGUI passes the selected object to ShowSettings. ShowSettings records an
 * undo step, runs BaseInit and then draws each foldout in order, closing every
 * BeginFoldoutInspector with EndFoldout whether or not it was open. Nested settings are drawn by
 * EditorAutomation and the base inspector's helpers, and the object is marked dirty once any
 * control reports a change.
 */
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;
using UnityEditor;
using UnityEngine;

[CustomEditor(typeof(SceneChanger))]
public class SceneChangerInspector : BaseInspector
{
	public override void OnInspectorGUI ()
	{
		ShowSettings(target as SceneChanger);
	}

	private void ShowSettings (SceneChanger target)
	{
		// The undo record is taken before any field is written, so one undo step restores the
		// values from before this pass's edits.
		Undo.RecordObject(target, "Change to 'Scene Changer' on " + target.name);

		// Setup
		BaseInit();

		// scene settings
		if (ORKEditor.BeginFoldoutInspector(ref this.fold1, "Scene Settings"))
		{
			// Target Scene ID's
			if (ORKEditor.Button(new GUIContent("Add Target Scene", EditorContent.Instance.AddIcon), ORKEditor.WIDTH))
			{
				// The new entry is a copy of the last one, so it starts with that entry's settings
				// rather than with defaults.
				MivoDor.ArrayHelper.Add(ref target.target, target.target[target.target.Length-1].GetCopy());
			}
			for (int funcIndex = 0; funcIndex < target.target.Length; funcIndex++)
			{
				EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);
				// Remove is offered only while more than one entry exists, so this loop never
				// empties the list and the copy above keeps a last entry to read.
				if (target.target.Length > 1 && ORKEditor.Button(new GUIContent("Remove", EditorContent.Instance.RemoveIcon),
					ORKEditor.W_SMALL_BUTTON))
				{
					MivoDor.ArrayHelper.RemoveAt(ref target.target, funcIndex);
					// The array just shrank, so the loop stops here instead of reading past the
					// end; the open groups are closed for this pass.
					EditorGUILayout.EndVertical();
					ORKEditor.EndFoldout();
					EditorUtility.SetDirty(target);
					return;
				}
				EditorAutomation.Automate(target.target[funcIndex], baseEditor);
				EditorGUILayout.EndVertical();
			}
			EditorGUILayout.Separator();

			// start settings
			ORKEditor.BoldLabel("Start Settings");
			EventStartSettings(target);

			EditorGUILayout.Separator();
			
			// scene change settings
			ORKEditor.BoldLabel("Start Settings");
			
			target.audioClip = (AudioClip)EditorGUILayout.ObjectField ("Audio Clip", target.audioClip, typeof(AudioClip), false);
			// Volume and wait options appear only once a clip is chosen; their stored values stay
			// unchanged while the clip is empty.
			if(target.audioClip != null)
			{
				target.volume = EditorGUILayout.FloatField("Volume", target.volume);
				MivoDor.ValueHelper.Limit(ref target.volume, 0.0f, 1.0f);
				target.waitForAudio = EditorGUILayout.Toggle("Wait For Audio", target.waitForAudio);
				
				// Choosing a clip adds an AudioSource to the same GameObject if it has none, and
				// this check runs on every inspector pass.
				if(target.GetComponent<AudioSource>() == null)
				{
					target.gameObject.AddComponent<AudioSource>();
				}
			}
			
			// clear settings
			EditorGUILayout.Separator();
			
			ORKEditor.BoldLabel("Remove Scene Data");
			
			target.clear = (SceneChangeClear)EditorGUILayout.EnumPopup("Remove From Scene", target.clear);
			// With None selected, the five removal toggles are hidden but keep their stored
			// values.
			if(target.clear != SceneChangeClear.None)
			{
				target.clearDrops = EditorGUILayout.Toggle("Remove Item Drops", target.clearDrops);
				target.clearCollects = EditorGUILayout.Toggle("Remove Collected Items", target.clearCollects);
				target.clearBattles = EditorGUILayout.Toggle("Remove Finished Battles", target.clearBattles);
				target.clearPosition = EditorGUILayout.Toggle("Remove Scene Position", target.clearPosition);
				target.clearSpawner = EditorGUILayout.Toggle("Remove Spawned Combatants", target.clearSpawner);
			}
			
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();

		
		// fading settings
		// fade out settings
		if (ORKEditor.BeginFoldoutInspector(ref fold2, "Screen Fade Out"))
		{
			target.useFadeOut = EditorGUILayout.Toggle("Fade Out", target.useFadeOut);
			if(target.useFadeOut)
			{
				EditorAutomation.Automate(target.fadeOut, baseEditor);
			}
			
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();
		
		// fade in settings
		if (ORKEditor.BeginFoldoutInspector(ref fold3, "Screen Fade In"))
		{
			target.useFadeIn = EditorGUILayout.Toggle("Fade In", target.useFadeIn);
			if(target.useFadeIn)
			{
				target.waitFaidIn = EditorGUILayout.Toggle("Wait For Fade", target.waitFaidIn);
				EditorAutomation.Automate(target.fadeIn, baseEditor);
			}
			
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();
		
		
		
		if (ORKEditor.BeginFoldoutInspector(ref fold4, "Variable Settings"))
		{
			VariableConditions(target);
			
			EditorGUILayout.Separator();
			
			ORKEditor.BoldLabel("Set After Scene Change");
			VariableSetter(target);
			
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();

		if (ORKEditor.BeginFoldoutInspector(ref this.fold7, "Quest Conditions"))
		{
			EditorAutomation.Automate(target.questCondition, baseEditor);
				
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();

		// SetDirty runs only when a control changed during this pass, so plain repaints leave the
		// object unmarked.
		if (GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
}
