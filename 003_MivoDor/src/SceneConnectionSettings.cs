using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The connections between the scenes of the project: the scene changers of each scene and their
	/// target scenes. Used to find the way to other scenes (e.g. for navigation markers).
	/// </summary>
	public class SceneConnectionSettings : BaseSettings
	{
		/// <summary>
		/// The scene connections.
		/// </summary>
		[ORKEditorArray(false, "Add Scene", "Adds a scene connection.", "",
			"Remove", "Removes this scene connection.", "",
			foldout = true, foldoutText = new string[] {"Scene", "The scene changers of a scene.", ""})]
		public SceneConnection[] connection = new SceneConnection[0];

		/// <summary>
		/// Creates the settings with the project's data.
		/// </summary>
		/// <param name="project">The project.</param>
		public SceneConnectionSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "sceneConnections"; }
		}

		/// <summary>
		/// Gets the connection of a scene (null if the scene has none).
		/// </summary>
		/// <param name="sceneName">The name of the scene.</param>
		private SceneConnection Get(string sceneName)
		{
			for(int i = 0; i < this.connection.Length; i++)
			{
				if(this.connection[i].sceneName == sceneName)
				{
					return this.connection[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Adds the positions of the available scene changers of the current scene that lead
		/// (directly or through other scenes) to the target scene to a navigation marker.
		/// </summary>
		/// <param name="currentScene">The current scene.</param>
		/// <param name="targetScene">The target scene.</param>
		/// <param name="marker">The navigation marker.</param>
		public void Find(string currentScene, string targetScene, NavigationMarker marker)
		{
			SceneConnection current = this.Get(currentScene);
			if(current != null)
			{
				for(int i = 0; i < current.sceneChanger.Length; i++)
				{
					List<string> visited = new List<string>();
					visited.Add(currentScene);
					if(this.LeadsTo(current.sceneChanger[i], targetScene, visited))
					{
						marker.AddPosition(current.sceneChanger[i].position);
					}
				}
			}
		}

		private bool LeadsTo(SceneConnectionSceneChanger changer, string targetScene, List<string> visited)
		{
			if(changer.variableCondition.CheckVariables() && changer.questCondition.Check())
			{
				List<string> scenes = new List<string>();
				if(changer.CheckTargets(targetScene, ref scenes))
				{
					return true;
				}
				for(int i = 0; i < scenes.Count; i++)
				{
					if(!visited.Contains(scenes[i]))
					{
						visited.Add(scenes[i]);
						SceneConnection next = this.Get(scenes[i]);
						if(next != null)
						{
							for(int j = 0; j < next.sceneChanger.Length; j++)
							{
								if(this.LeadsTo(next.sceneChanger[j], targetScene, visited))
								{
									return true;
								}
							}
						}
					}
				}
			}
			return false;
		}
	}
}
