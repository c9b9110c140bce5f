using MivoDor;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The project asset: holds the data file of each settings class, stored under the settings' file name.
/// </summary>
public class ORKProjectAsset : ScriptableObject
{
	/// <summary>
	/// The time the project was last saved.
	/// </summary>
	public string SaveTime = "";

	/// <summary>
	/// The version the project was last saved with.
	/// </summary>
	public string Version = "";

	/// <summary>
	/// The file names, index-aligned with the data files.
	/// </summary>
	public string[] fileNames = new string[0];

	/// <summary>
	/// The data files, index-aligned with the file names.
	/// </summary>
	public ORKDataFile[] dataFiles = new ORKDataFile[0];

	/// <summary>
	/// Removes all data files.
	/// </summary>
	public void ClearData()
	{
		this.fileNames = new string[0];
		this.dataFiles = new ORKDataFile[0];
	}

	/// <summary>
	/// Adds a data file under a file name, replacing a data file stored under the same name.
	/// </summary>
	/// <param name="name">The file name.</param>
	/// <param name="file">The data file.</param>
	public void AddData(string name, ORKDataFile file)
	{
		int index = System.Array.IndexOf(this.fileNames, name);
		if(index >= 0)
		{
			this.dataFiles[index] = file;
		}
		else
		{
			ArrayHelper.Add(ref this.fileNames, name);
			ArrayHelper.Add(ref this.dataFiles, file);
		}
	}

	/// <summary>
	/// Returns the data file stored under a file name, or null if there is none.
	/// </summary>
	/// <param name="name">The file name.</param>
	public ORKDataFile GetData(string name)
	{
		int index = System.Array.IndexOf(this.fileNames, name);
		return index >= 0 ? this.dataFiles[index] : null;
	}

	/// <summary>
	/// Returns all data files by file name.
	/// </summary>
	public Dictionary<string, ORKDataFile> GetDataList()
	{
		Dictionary<string, ORKDataFile> list = new Dictionary<string, ORKDataFile>();
		for(int i = 0; i < this.fileNames.Length; i++)
		{
			list[this.fileNames[i]] = this.dataFiles[i];
		}
		return list;
	}
}
