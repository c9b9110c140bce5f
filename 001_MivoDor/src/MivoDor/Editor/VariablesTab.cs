using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Editor tab listing the game variable keys used in the project's settings and event assets.
	/// </summary>
	public sealed class VariablesTab : ORKEditorTab
	{
		/// <summary>
		/// Creates the tab.
		/// </summary>
		public VariablesTab() : base()
		{
		}

		/// <summary>
		/// Shows the game variables.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			this.ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			this.ShowSettings();
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
		}

		/// <summary>
		/// Shows the game variable keys (those matching the settings search).
		/// </summary>
		public override void ShowSettings()
		{
			if(this.BeginFoldout("Game Variables", "The game variable keys used in the project's settings and event assets.", "", true))
			{
				EditorGUILayout.BeginHorizontal();
				if(ORKEditor.Button("Update Settings", "Reads the game variables used in the project's settings again.", ""))
				{
					EditorVariables.Instance.UpdateSettings();
				}
				if(ORKEditor.Button("Search Events", "Reads the game variables used in all event assets of the project.", ""))
				{
					EditorVariables.Instance.UpdateEvents();
				}
				GUILayout.FlexibleSpace();
				EditorGUILayout.EndHorizontal();
				string[] variables = EditorVariables.Instance.Variables;
				for(int i = 0; i < variables.Length; i++)
				{
					if(this.searchSettings == "" ||
						variables[i].IndexOf(this.searchSettings, System.StringComparison.OrdinalIgnoreCase) >= 0)
					{
						ORKEditor.Label(variables[i]);
					}
				}
			}
			this.EndFoldout();
		}
	}
}
