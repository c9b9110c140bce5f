/*
 * Draws the Inspector for a SoundChannelComponent: a channel number and an AudioSource, whose
 * volume the help text says the channel drives. Undo recording and dirty marking surround the
 * edits.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Editor;
using MivoDor.Behaviours;

[CustomEditor(typeof(SoundChannelComponent))]
public class SoundChannelComponentInspector : BaseInspector
{
	#region Functions
	public override void OnInspectorGUI()
	{
		ShowSettings(base.target as SoundChannelComponent);
	}
	
	void ShowSettings(SoundChannelComponent target)
	{
		Undo.RecordObject(target, "Change to 'Sound Channel' on " + target.name);
		
		EditorGUILayout.HelpBox("The audio source's volume will be driven by the sound channel's volume.", MessageType.Info);
		
		target.channel = EditorGUILayout.IntField("Sound Channel", target.channel);
		// Negative channels are clamped, so entering -3 stores 0.
		if(target.channel < 0)
		{
			target.channel = 0;
		}
		
		target.audioSource = (AudioSource)EditorGUILayout.ObjectField("Audio Source", target.audioSource, typeof(AudioSource), true);
		
		if(GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
	#endregion
}
