using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Editor tab for the text display settings (a single settings object, no list), drawn by EditorAutomation.
	/// </summary>
	public sealed class TextDisplaySettingsTab : ORKEditorTab
	{
		/// <summary>
		/// Creates the tab.
		/// </summary>
		public TextDisplaySettingsTab() : base()
		{
		}

		/// <summary>
		/// Shows the settings.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			this.ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			EditorGUI.BeginDisabledGroup(!this.editable);
			this.ShowSettings();
			EditorGUI.EndDisabledGroup();
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
		}

		/// <summary>
		/// Shows the settings.
		/// </summary>
		public override void ShowSettings()
		{
			EditorAutomation.Automate(ORK.TextDisplaySettings, this);
		}
	}
}
