/*
 * Pairs the section's subsection names with tabs by position: About with AboutORKTab, Editor
 * Settings with EditorSettingsTab, and so on to Plugins with PluginsTab.
 */
using UnityEditor;
using UnityEngine;

namespace MivoDor.Editor
{
	public sealed class EditorSection : ORKEditorSection
	{
		private string[] subsections = new string[] {"About","Editor Settings","Backups","Game Variables","Plugins"};
		private ORKEditorTab[] tabs = new ORKEditorTab[]{new AboutORKTab(),new EditorSettingsTab(),new BackupsTab(),new VariablesTab(),new PluginsTab()};
		
		public override string[] SUBSECTIONS			{get{return this.subsections;}}
		
		public override ORKEditorTab[] TABS				{get{return this.tabs;}}
	}
}
