using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Editor tab for the inventory settings (a single settings object, no list), drawn by EditorAutomation.
	/// </summary>
	public sealed class InventorySettingsTab : ORKEditorTab
	{
		/// <summary>
		/// Creates the tab.
		/// </summary>
		public InventorySettingsTab() : base()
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
			EditorAutomation.Automate(ORK.InventorySettings, this);
		}
	}
}
