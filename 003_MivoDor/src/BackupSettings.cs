using System.Collections.Generic;
using System.IO;

namespace MivoDor
{
	/// <summary>
	/// The backups of the project that are kept when the project is saved.
	/// </summary>
	public class BackupSettings : BaseSettings
	{
		[ORKEditorHelp("Number of Backups", "The number of project backups that are kept.\n" +
			"Each save creates a backup; the oldest backups are removed.\nSet to 0 to create no backups.", "")]
		[ORKEditorInfo("Backup Settings", "Define how many backups of the project are kept.", "", endFoldout=true)]
		[ORKEditorLimit(0, false)]
		public int numberOfBackups = 5;

		/// <summary>
		/// Creates the backup settings with the project's data.
		/// </summary>
		/// <param name="project">The project.</param>
		public BackupSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
		}

		/// <summary>
		/// The file name of the backup settings.
		/// </summary>
		public override string FILENAME
		{
			get { return "backupSettings"; }
		}

		/// <summary>
		/// Creates the backup folder if it doesn't exist.
		/// </summary>
		/// <returns><c>true</c> if the folder was created.</returns>
		public bool CreateBackupDirectory()
		{
			if(!Directory.Exists(ORK.BACKUP_PATH))
			{
				Directory.CreateDirectory(ORK.BACKUP_PATH);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the paths of the backups, the oldest first.
		/// </summary>
		public List<string> GetBackupList()
		{
			List<string> list = new List<string>();
			if(Directory.Exists(ORK.BACKUP_PATH))
			{
				string[] files = Directory.GetFiles(ORK.BACKUP_PATH, "*.asset");
				for(int i = 0; i < files.Length; i++)
				{
					list.Add(ORK.BACKUP_PATH + Path.GetFileName(files[i]));
				}
				// backups are named by the ticks of their creation time
				list.Sort(delegate(string a, string b)
				{
					long ta = 0;
					long tb = 0;
					long.TryParse(Path.GetFileNameWithoutExtension(a), out ta);
					long.TryParse(Path.GetFileNameWithoutExtension(b), out tb);
					return ta.CompareTo(tb);
				});
			}
			return list;
		}
	}
}
