using MivoDor;
using UnityEngine;

/// <summary>
/// The base of the event assets: holds the data file of an event.
/// </summary>
public abstract class ORKEventAsset : ScriptableObject
{
	/// <summary>
	/// The time the event was last saved.
	/// </summary>
	public string SaveTime = "";

	/// <summary>
	/// The version the event was last saved with.
	/// </summary>
	public string Version = "";

	/// <summary>
	/// The data file of the event.
	/// </summary>
	public ORKDataFile data = null;

	/// <summary>
	/// Gets the data file of the event.
	/// </summary>
	public ORKDataFile GetData()
	{
		return this.data;
	}

	/// <summary>
	/// Sets the data file of the event.
	/// </summary>
	/// <param name="file">The data file.</param>
	public void SetData(ORKDataFile file)
	{
		this.data = file;
	}
}
