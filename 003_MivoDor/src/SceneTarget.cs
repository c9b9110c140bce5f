using UnityEngine;
using UnityEngine.SceneManagement;

using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Scene target implementation.
	/// Defines how scene transitions are done.
	/// </summary>
	[System.Serializable]
	public class SceneTarget : BaseData, ISaveData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.SceneTarget"/> class.
		/// </summary>
		public SceneTarget ()
		{
		
		}

		/// <summary>
		/// Initializes a new instance of SceneTarget.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="id">Spawn ID.</param>
		public SceneTarget (string name, int id)
		{
			// Every other field keeps its default, so this target loads the scene synchronously in
			// Single mode and spawns at the spawn point with this ID.
			this.sceneName = name;
			this.spawnID = id;
		}
		
		#region editor
		/// <summary>
		/// Gets a copy of the scene target.
		/// </summary>
		/// <returns>The copy.</returns>
		public SceneTarget GetCopy ()
		{
			// The copy is rebuilt from the same serialized data used for saving, so only values
			// that GetData writes carry over.
			SceneTarget sceneTarget = new SceneTarget ();
			sceneTarget.SetData(this.GetData());
			return sceneTarget;
		}
		#endregion
		
		/// <summary>
		/// Use a game variable as the target scene name.
		/// </summary>
		[ORKEditorHelp("Is Variable", "The current value of a game variable (string) is used as target scene name.\n" +
		              "If disabled, the name of the target scene must be defined.", "")]
		public bool isVar = false;
		/// <summary>
		/// The name of the target scene.
		/// </summary>
		[ORKEditorHelp("Target Scene", "The name of the scene the group will be teleported to.\n" +
		               "The name of the scene must match the filename of the scene (without extension).\n" +
		               "If a game variable is used, the string value of the variable must match the filename of the scene.", "")]
		[ORKEditorInfo(expandWidth=true)]
		public string sceneName = "";
		/// <summary>
		/// The load scene mode.
		/// </summary>
		[ORKEditorHelp("Load Scene Mode", "Select how the scene will be loaded:\n" +
		               "- Single: Closes all current loaded scenes and loads a scene.\n" +
		               "- Additive: Adds the scene to the current loaded scenes.", "")]
		public LoadSceneMode loadSceneMode = LoadSceneMode.Single;
		/// <summary>
		/// The load mode.
		/// </summary>
		[ORKEditorHelp("Load Async", "Loads the scene asynchronously in the background.", "")]
		public bool loadAsync = false;

		/// <summary>
		/// The type of the spawn.
		/// </summary>
		[ORKEditorHelp("Target Type", "Select how the target will be selected:\n" +
		               "- Spawn ID: Set the ID of a spawn point, the player will be spawned at this spawn point. " +
		               "Use ID -1 to not spawn the player.\n" +
		               "- Position: The player will be spawned at a defined position.\n" +
		               "- Scene Position: The player will be spawned at the current scene position of the target scene." +
		               "If no scene position has been set, the player will be spawned at (0, 0, 0).\n" +
		               "- Variable: The value of a game variable (Vector3) is used.", "")]
		public SceneTargetType type = SceneTargetType.SpawnID;
		/// <summary>
		/// The position in world space the group will spawn at.
		/// </summary>
		[ORKEditorHelp("Position", "The position in world space the player group will spawn at.", "")]
		[ORKEditorLayout("type", SceneTargetType.Position)]
		public Vector3 position = Vector3.zero;
		/// <summary>
		/// The rotation along the Y-axis the group will have.
		/// </summary>
		[ORKEditorHelp("Y Rotation", "The rotation along the Y-axis the player group will have when spawned.", "")]
		[ORKEditorLimit(-180, 180)]
		[ORKEditorLayout(endCheckGroup=true)]
		public float yRot = 0;
		/// <summary>
		/// The ID of the spawn point the group will spawn at.
		/// </summary>
		[ORKEditorHelp("Spawn ID", "The spawn ID of the spawn point the player group will be spawned at.\n" +
		               "Use -1 if you don't want to spawn the player.", "")]
		[ORKEditorLimit(-1, false)]
		[ORKEditorLayout("type", SceneTargetType.SpawnID, endCheckGroup=true)]
		public int spawnID = 0;
		/// <summary>
		/// The key of the scene position variable.
		/// </summary>
		[ORKEditorHelp("Variable Key", "The key (name) of the game variable (Vector3) that will be used.", "")]
		[ORKEditorInfo(expandWidth=true, isVariableField=true)]
		[ORKEditorLayout("type", SceneTargetType.Variable, endCheckGroup=true)]
		public string variableKey = "";

		/// <summary>
		/// Checks if a scene name is defined.
		/// </summary>
		public bool Exists
		{
			get
			{
				// With isVar set, sceneName holds the variable key, so the variable's string value
				// must also be non-empty.
				return this.sceneName != "" && (!this.isVar || ORK.Game.Variables.GetString(this.sceneName) != "");
			}
		}
		/// <summary>
		/// Gets if the target is loaded.
		/// </summary>
		public bool IsLoaded
		{
			get
			{
				for (int i=0; i<SceneManager.sceneCount; i++)
				{
					// Read again on each pass because the path stripping below overwrites this
					// local. With no loaded scenes the loop never runs and the result is false.
					string sceneName = this.GetSceneName();
					if (SceneManager.GetSceneAt(i).name == sceneName)
					{
						return true;
					}
					// remove path
					if (sceneName.Contains("/"))
					{
						// A loaded scene's name has no folder part, so a name given with a path is
						// also compared by its last segment, e.g. "Levels/Forest" becomes
						// "Forest".
						sceneName = sceneName.Substring(sceneName.LastIndexOf("/")+1);
						if (SceneManager.GetSceneAt(i).name == sceneName)
						{
							return true;
						}
					}
				}
				return false;
			}
		}
		
		/// <summary>
		/// Gets the scene the target will be spawned at.
		/// </summary>
		/// <returns>The scene.</returns>
		public string GetSceneName()
		{
			if (this.isVar)
			{
				// Here sceneName is the key of a string game variable, not the scene itself.
				return ORK.Game.Variables.GetString(this.sceneName);
			}
			return this.sceneName;
		}
		
		/// <summary>
		/// Loads the scene.
		/// </summary>
		/// <returns><c>true</c>, if the scene mode is additive, <c>false</c> otherwise.</returns>
		public bool LoadScene()
		{
			if (this.loadAsync)
			{
				UnityWrapper.LoadSceneAsync(this.GetSceneName(), this.loadSceneMode);
			}
			else
			{
				UnityWrapper.LoadScene(this.GetSceneName(), this.loadSceneMode);
			}
			// True only for Additive, where the scenes already loaded stay loaded next to the new
			// one.
			return LoadSceneMode.Additive == this.loadSceneMode;
		}

		/// <summary>
		/// Spawns the player object.
		/// </summary>
		public void SpawnPlayer ()
		{
			if (this.type == SceneTargetType.SpawnID)
			{
				// A negative ID (the editor allows -1) means the player isn't spawned at all.
				if (this.spawnID >= 0)
				{
					// found target
					ORK.Game.PlayerHandler.SpawnPlayer (this.spawnID);
				}
			}
			else if (SceneTargetType.Position == this.type)
			{
				// set given position
				ORK.Game.PlayerHandler.SpawnPlayer (this.position, true, this.yRot, false, Vector3.one);
			}
			else if (SceneTargetType.ScenePosition == this.type)
			{
				// scene position
				SceneTarget target = ORK.Game.Scene.GetScenePosition(this.GetSceneName());
				// With no scene position stored for the target scene, the player goes to the
				// origin with rotation 0.
				if (target != null)
				{
					// set saved scene position
					ORK.Game.PlayerHandler.SpawnPlayer (target.position, true, target.yRot, false, Vector3.one);
				}
				else
				{
					// set default
					ORK.Game.PlayerHandler.SpawnPlayer (Vector3.zero, false, 0, false, Vector3.one);
				}
			}
			else if (SceneTargetType.Variable == this.type)
			{
				// variable
				ORK.Game.PlayerHandler.SpawnPlayer (ORK.Game.Variables.GetVector3(this.variableKey), false, 0, false, Vector3.zero);
			}
		}
		
		/// <summary>
		/// Spawn the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Spawn (GameObject obj)
		{
			if (this.type == SceneTargetType.SpawnID)
			{
				if (this.spawnID >= 0)
				{
					// found target
					SpawnPoint target = SpawnPoint.GetSpawnPoint(this.spawnID);
					// If no spawn point has this ID, the object is left where it is.
					if (target != null)
					{
						// set position and rotation
						Vector3 rot = obj.transform.eulerAngles;
						// Only the Y rotation comes from the spawn point; the object's own X and Z
						// rotation are kept.
						rot.y = target.gameObject.transform.eulerAngles.y;
						obj.transform.SetPositionAndRotation(target.gameObject.transform.position, Quaternion.Euler(rot));
					}
				}
			}
			else if (SceneTargetType.Position == this.type)
			{
				// set given position
				Vector3 rot = obj.transform.eulerAngles;
				// As with spawn points, only Y is replaced and X and Z tilt stay as they are.
				rot.y = this.yRot;
				obj.transform.SetPositionAndRotation(this.position, Quaternion.Euler(rot));
			}
			else if (SceneTargetType.ScenePosition == this.type)
			{
				// scene position
				SceneTarget target = ORK.Game.Scene.GetScenePosition(this.GetSceneName());
				if (target != null)
				{
					// set saved scene position
					Vector3 rot = obj.transform.eulerAngles;
					rot.y = target.yRot;
					obj.transform.SetPositionAndRotation(target.position, Quaternion.Euler(rot));
				}
				else
				{
					// set default
					Vector3 rot = obj.transform.eulerAngles;
					// With no stored scene position, the object goes to the origin facing Y 0,
					// keeping its X and Z rotation.
					rot.y = 0;
					obj.transform.SetPositionAndRotation(Vector3.zero, Quaternion.Euler(rot));
				}
			}
			else if (SceneTargetType.Variable == this.type)
			{
				// variable
				obj.transform.position = ORK.Game.Variables.GetVector3(this.variableKey);
			}
		}
		
		#region ISaveData
		/// <summary>
		/// Create Save Data of this instance.
		/// </summary>
		/// <returns>Save data.</returns>
		public DataObject SaveGame ()
		{
			return this.GetData ();
		}
		
		/// <summary>
		/// Restore the Save Data of this instance.
		/// </summary>
		/// <param name="data">Save data.</param>
		public void LoadGame (DataObject data)
		{
			// Null data leaves the current settings untouched.
			if (data != null)
			{
				this.SetData (data);
			}
		}
		#endregion
	}
}
