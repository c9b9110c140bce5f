/*
 * Editor tab for the portrait type list in ORK.PortraitTypes: the list sits on the left and a
 * scrollable panel on the right where EditorAutomation draws the entry at the current index. The
 * panel is disabled while editable is false.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
	public sealed class PortraitTypesTab : ORKEditorTab
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PortraitTypesTab"/> class.
		/// </summary>
		public PortraitTypesTab() : base()
		{
			this.filter = new ORKEditorTab.FilteredList(0);
			// The data type value is the singular PortraitType, unlike the plural list name.
			this.type = ORKDataType.PortraitType;
		}
		
		
		/// <summary>
		///   Shows this tab in the editor window.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.PortraitTypes);
			ORKWindow.Instance().TabListDrag();
			EditorGUILayout.BeginVertical();
			this.ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			// ShowSettings must run between these two calls so its fields share the disabled
			// state.
			EditorGUI.BeginDisabledGroup(!this.editable);
			this.ShowSettings();
			EditorGUI.EndDisabledGroup();
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
			EditorGUILayout.EndVertical();
			EditorGUILayout.EndHorizontal();
		}
		
		public override void ShowSettings()
		{
			// Draws the entry at whatever index the tab currently holds.
			EditorAutomation.Automate(ORK.PortraitTypes.Get(this.index), this);
		}
	}
}
