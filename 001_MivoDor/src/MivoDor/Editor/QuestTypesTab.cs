/*
 * Editor window tab for quest types: a list of quest types beside the selected type's settings,
 * which the editor automation draws. A foldout follows that lists the quests of that type, with
 * buttons to add and edit them.
 */
using UnityEngine;
using UnityEditor;
using System.Collections.Generic;

namespace MivoDor.Editor
{
	public sealed class QuestTypesTab : ORKEditorTab
	{
		public QuestTypesTab() : base () {
			this.filter = new FilteredList(0);
			this.type = ORKDataType.QuestTypes;
		}

		public override void ShowTab () {
			this.ClearShow();
			EditorGUILayout.BeginHorizontal ();
			this.ShowList( ORK.QuestTypes );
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
			if (	this.index >= 0
			    && 	this.index < ORK.QuestTypes.Count) {
				EditorAutomation.Automate(ORK.QuestTypes.Get(this.index), this);

				// show all assigned quests
				if (this.BeginFoldout("Quest List", "Displays all quests assigned to this quest type.")) {
					// Adding is disabled once the number of quests reaches the window's security
					// limit for quests.
					EditorGUI.BeginDisabledGroup(ORK.Quests.Count >= this.Window.Security.GetLimit(ORKDataType.Quest));
					if (ORKEditor.Button("Add Quest", "Add a new quest to this quest type.")) {
						// Add returns the new quest's index. Setting its type to the selected
						// index makes the quest show in the list below.
						ORK.Quests.Get(ORK.Quests.Add()).questTypeID = this.index;
					}
					EditorGUI.EndDisabledGroup();
					// The indices of the quests of this type, used to open and name each quest.
					List<int> quests = ORK.Quests.GetQuests(this.index);
					for (int i = 0; i < quests.Count; i++) {
						EditorGUILayout.BeginHorizontal();
						if (ORKEditor.MicroButton("Edit", "Edit this quest.")) {
							// Switches the window to the quest's settings.
							this.Window.EditSetting( ORKDataType.Quest, quests[i] );
						}
						EditorGUILayout.Separator();
						ORKEditor.Label(ORK.Quests.GetName(quests[i]));
						GUILayout.FlexibleSpace();
						EditorGUILayout.EndHorizontal();
						EditorGUILayout.Separator();
					}
				}
				// Called even when the foldout is closed, since BeginFoldout always pushes a state
				// that this pops.
				this.EndFoldout();
			}
		}
	}
}
