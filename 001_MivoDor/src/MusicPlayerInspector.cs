/*
 * Draws the Unity inspector for a MusicPlayer component and writes edits back into its fields. The
 * pass records an undo step, draws the start, music, variable and quest sections in order, and
 * marks the object dirty if any control changed.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

[CustomEditor(typeof(MusicPlayer))]
public class MusicPlayerInspector : BaseInspector
{
	public override void OnInspectorGUI()
	{
		this.ShowSettings(this.target as MusicPlayer);
	}

	private void ShowSettings(MusicPlayer target)
	{
		// Recorded before any field changes, so the whole pass can be undone as one step.
		Undo.RecordObject(target, "Change to 'Music Player' on " + target.name);
		this.BaseInit();
		
		if (ORKEditor.BeginFoldoutInspector(ref this.fold1, "Start Settings"))
		{
			this.EventStartSettings(target);

			EditorGUILayout.Separator();
		}
        ORKEditor.EndFoldout();
		
		if (ORKEditor.BeginFoldoutInspector(ref this.fold2, "Music Settings"))
		{
			target.channel = EditorGUILayout.IntField("Music Channel", target.channel);
			// Negative channel numbers are clamped to 0.
			if (target.channel < 0)
			{
			    target.channel = 0;
			}
			target.playType = (MusicPlayType)EditorGUILayout.EnumPopup("Play Type", target.playType);
			
			EditorGUILayout.Separator();
			// Stop and FadeOut use no clip, volume or start time, so those fields are hidden for
			// them.
			if (MusicPlayType.Stop != target.playType && MusicPlayType.FadeOut != target.playType)
			{
				target.musicID = EditorGUILayout.Popup("Music", target.musicID, ORK.MusicClips.GetNames(true));
				// The slider keeps the volume between 0 and 1.
				target.targetVolume = EditorGUILayout.Slider("Target Volume (0-1)", target.targetVolume, 0, 1);
				target.fromCurrentTime = EditorGUILayout.Toggle("From Current Time", target.fromCurrentTime);
			}
			// Play and Stop do not fade, so easing and fade time are hidden; a negative
			// fade time is clamped to 0.
			if (target.playType != MusicPlayType.Play && target.playType != MusicPlayType.Stop)
			{
			    target.interpolate = (EaseType)EditorGUILayout.EnumPopup("Interpolation", target.interpolate);
				target.fadeTime = EditorGUILayout.FloatField("Fade Time (s)", target.fadeTime);
				if (target.fadeTime < 0)
				{
				    target.fadeTime = 0;
				}
			}
			
			EditorGUILayout.Separator();
		}
        ORKEditor.EndFoldout();

        if (ORKEditor.BeginFoldoutInspector(ref this.fold4, "Variable Settings"))
        {
			this.VariableConditions(target);
			
			EditorGUILayout.Separator();
			// The variables set here are applied when the player starts.
			ORKEditor.BoldLabel("Set After Start");
			this.VariableSetter(target);
			
			EditorGUILayout.Separator();
		}
        ORKEditor.EndFoldout();

        if (ORKEditor.BeginFoldoutInspector(ref this.fold7, "Quest Conditions"))
        {	
			EditorAutomation.Automate(target.questCondition, this.baseEditor);

			EditorGUILayout.Separator();
		}
        ORKEditor.EndFoldout();

		// Unity saves the edited values only after the component is marked dirty, which happens
		// when a control changed this pass.
		if (GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
}
