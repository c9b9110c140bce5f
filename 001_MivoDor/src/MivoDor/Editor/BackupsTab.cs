using System.Collections.Generic;
using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Editor tab for the backup settings and the backups of the project: each backup shows its
	/// date and its differences to the last save, and can be loaded into the project.
	/// </summary>
	public sealed class BackupsTab : ORKEditorTab
	{
		private List<BackupInformation> backups = new List<BackupInformation>();

		/// <summary>
		/// Creates the tab.
		/// </summary>
		public BackupsTab() : base()
		{
		}

		/// <summary>
		/// Shows the settings and the backups.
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
		/// Shows the settings and the backups (the list is read again after a project save).
		/// </summary>
		public override void ShowSettings()
		{
			EditorAutomation.Automate(ORK.Backups, this);

			if(this.Window.checkBackups)
			{
				this.Window.checkBackups = false;
				this.backups.Clear();
				List<ORKProjectAsset> list = ORKAssetHelper.GetORKProjectBackups();
				for(int i = 0; i < list.Count; i++)
				{
					this.backups.Add(new BackupInformation(list[i]));
				}
				this.backups.Sort(delegate(BackupInformation a, BackupInformation b) { return b.path.CompareTo(a.path); });
			}

			if(this.BeginFoldout("Backups", "The backups of the project, the latest first.", "", true))
			{
				for(int i = 0; i < this.backups.Count; i++)
				{
					EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);
					ORKEditor.BoldLabel(this.backups[i].date);
					ORKEditor.Label(this.backups[i].path);
					ORKEditor.Label(this.backups[i].differences);
					if(ORKEditor.Button("Load Backup", "Loads the data of this backup into the project.\n" +
						"Save the project to keep the loaded data.", "") &&
						EditorUtility.DisplayDialog("Load Backup", "Do you really want to load this backup:\n" +
							this.backups[i].path + "\n\nUnsaved data will be lost.", "Load", "Cancel"))
					{
						this.LoadBackup(this.backups[i]);
					}
					EditorGUILayout.EndVertical();
				}
			}
			this.EndFoldout();
		}

		/// <summary>
		/// Replaces the data of the loaded project with the data of the backup and reloads it.
		/// </summary>
		private void LoadBackup(BackupInformation backup)
		{
			ORKProjectAsset project = ORK.Data.ProjectAsset;
			project.ClearData();
			foreach(KeyValuePair<string, ORKDataFile> pair in backup.project.GetDataList())
			{
				project.AddData(pair.Key, pair.Value);
			}
			ORK.Initialize(project);
			this.Window.checkBackups = true;
		}
	}
}
