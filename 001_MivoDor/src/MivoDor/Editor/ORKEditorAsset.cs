using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Editor
{
	/// <summary>
	/// The editor's own asset: the last opened project and events, the options of the project save
	/// and the game variables found in the project.
	/// </summary>
	public class ORKEditorAsset : ScriptableObject
	{
		/// <summary>
		/// The last opened project (null uses the project at the default path).
		/// </summary>
		public ORKProjectAsset LastProject = null;

		/// <summary>
		/// The recently opened events of all types, the latest first.
		/// </summary>
		public List<ORKEventAsset> LastEvents = new List<ORKEventAsset>();

		/// <summary>
		/// The recently opened game events, the latest first.
		/// </summary>
		public List<ORKGameEvent> LastGameEvents = new List<ORKGameEvent>();

		/// <summary>
		/// The recently opened move events, the latest first.
		/// </summary>
		public List<ORKMoveEvent> LastMoveEvents = new List<ORKMoveEvent>();

		/// <summary>
		/// The recently opened battle events, the latest first.
		/// </summary>
		public List<ORKBattleEvent> LastBattleEvents = new List<ORKBattleEvent>();

		/// <summary>
		/// The recently opened battle start events, the latest first.
		/// </summary>
		public List<ORKBattleStartEvent> LastBattleStartEvents = new List<ORKBattleStartEvent>();

		/// <summary>
		/// The recently opened battle end events, the latest first.
		/// </summary>
		public List<ORKBattleEndEvent> LastBattleEndEvents = new List<ORKBattleEndEvent>();

		/// <summary>
		/// The recently opened phase change events, the latest first.
		/// </summary>
		public List<ORKPhaseChangeEvent> LastPhaseChangeEvents = new List<ORKPhaseChangeEvent>();

		/// <summary>
		/// Saving the project updates the data references of the event assets.
		/// </summary>
		public bool UpdateEvents = true;

		/// <summary>
		/// The folder (in Assets) the event update is limited to ("" updates all events).
		/// </summary>
		public string EventUpdateFolder = "";

		/// <summary>
		/// Saving the project updates the data references of the prefabs.
		/// </summary>
		public bool UpdatePrefabs = false;

		/// <summary>
		/// Saving the project updates the data references of the build scenes.
		/// </summary>
		public bool UpdateScenes = false;

		/// <summary>
		/// The build scenes that are updated, index-aligned with the build scenes.
		/// </summary>
		public bool[] SceneUpdate = new bool[0];

		/// <summary>
		/// The game variable keys used in the project's settings and events.
		/// </summary>
		public string[] Variables = new string[0];
	}
}
