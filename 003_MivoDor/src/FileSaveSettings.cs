using System.IO;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Where and how data is saved to and loaded from a named file: in the player preferences or
	/// in a file below a path, optionally encrypted.
	/// </summary>
	public class FileSaveSettings : BaseData
	{
		[ORKEditorHelp("Use Player Prefs", "The data is stored in the player preferences, " +
			"using the file name as key.\nIf disabled, the data is stored in a file.", "")]
		public bool usePlayerPrefs = true;

		[ORKEditorInfo(labelText="File Path")]
		[ORKEditorLayout("usePlayerPrefs", false, endCheckGroup=true, autoInit=true)]
		public ApplicationPath path;

		[ORKEditorHelp("Encrypt Data", "The stored data is encrypted.", "")]
		public bool encryptData = false;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public FileSaveSettings()
		{
		}

		/// <summary>
		/// Saves the data under the file name.
		/// </summary>
		/// <param name="fileName">The file name.</param>
		/// <param name="data">The data.</param>
		public void Save(string fileName, string data)
		{
			if(this.encryptData)
			{
				data = ORKCore.SecurityHandler.SaveGame(data);
			}
			if(this.usePlayerPrefs)
			{
				PlayerPrefs.SetString(fileName, data);
				PlayerPrefs.Save();
			}
			else
			{
				string folder = this.GetFolder();
				if(folder != "" && !Directory.Exists(folder))
				{
					Directory.CreateDirectory(folder);
				}
				File.WriteAllText(folder + fileName, data);
			}
		}

		/// <summary>
		/// Loads the data stored under the file name.
		/// </summary>
		/// <returns>The data, or an empty string if nothing is stored.</returns>
		/// <param name="fileName">The file name.</param>
		public string Load(string fileName)
		{
			string data = "";
			if(this.usePlayerPrefs)
			{
				data = PlayerPrefs.GetString(fileName, "");
			}
			else if(File.Exists(this.GetFolder() + fileName))
			{
				data = File.ReadAllText(this.GetFolder() + fileName);
			}
			return data != "" ? ORKCore.SecurityHandler.LoadGame(data) : "";
		}

		private string GetFolder()
		{
			return this.path != null ? this.path.GetPath() : "";
		}

		/// <summary>
		/// Returns a short description of where the data is stored.
		/// </summary>
		public string GetInfoText()
		{
			return this.usePlayerPrefs ? "Player Prefs" :
				(this.path != null ? this.path.GetInfoText() : "File");
		}
	}
}
