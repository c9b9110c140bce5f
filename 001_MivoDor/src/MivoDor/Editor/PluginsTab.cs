/*
 * Editor window tab for plugin settings, laid out as a list beside the selected plugin's settings.
 * While the editor automation draws those settings, it calls AutomationCallback. The
 * "button:checkplugin" info adds a load button and shows the version once the plugin has settings.
 */
using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	public sealed class PluginsTab : ORKEditorTab
	{
		public PluginsTab () : base () {
			this.filter = new FilteredList(0);
			this.type = ORKDataType.Plugins;
		}

		public override void ShowTab () {
			this.ClearShow();
			EditorGUILayout.BeginHorizontal ();
			this.ShowList( ORK.Plugins );
			ORKWindow.Instance().TabListDrag();
			EditorGUILayout.BeginVertical();
			this.ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			EditorGUI.BeginDisabledGroup(!this.editable);
			this.ShowSettings();
			EditorGUI.EndDisabledGroup();
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
			EditorGUILayout.EndVertical();
			EditorGUILayout.EndHorizontal();
		}

		public override void ShowSettings () {
			if (this.index >= 0 && this.index < ORK.Plugins.Count) {
				EditorAutomation.Automate(ORK.Plugins.Get(this.index), this);
			}
		}

		public override void AutomationCallback (string info) {
			if (info == "button:checkplugin") {
				PluginSetting plugin = ORK.Plugins.Get(this.index);

				// && binds before ||, so the button is disabled when the plugin has neither a
				// script file nor a DLL name, or when its namespace is empty. For example, a
				// script file with namespace "A" enables the button.
				EditorGUI.BeginDisabledGroup(!plugin.isScriptFile && plugin.dllName == "" || plugin.nameSpace == "");
				if (ORKEditor.Button("Load Plugin", "Loads the plugin with the specified assembly/DLL name and namespace.")) {
					plugin.LoadPlugin();
				}
				EditorGUI.EndDisabledGroup();

				if (plugin.settings != null) {
					EditorGUILayout.LabelField("Plugin Version", plugin.settings.Version, ORKEditor.WIDTH);
				}
			} else {
				// Any other info is passed on to the base callbacks.
				base.AutomationCallback(info);
			}
		}
	}
}
