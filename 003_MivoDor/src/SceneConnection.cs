/*
 * Stores, per scene, data copies of the scene changers leading out of it, so routes between scenes
 * can be followed from data. SceneConnectionSceneChanger builds its copy from a live SceneChanger:
 * its position, its targets and its variable and quest conditions. CheckTargets is one step of a
 * route search. It reports whether a changer reaches the wanted scene and collects the other
 * scenes it leads to, so they can be searched next.
 */
using System.Collections.Generic;
using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Scene Connection data.
	/// Contains scene changers, which are not part of the current scene.
	/// </summary>
	public class SceneConnection : BaseData
	{
		[ORKEditorHelp("Scene Name", "The name of the scene.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string sceneName = "";
		[ORKEditorArray(false, "Add Scene Changer Data", "Adds scene changer data to the list.\n" +
			"This doesn't add a real scene changer to the scene.", "", "Remove", "Removes this scene changer data.", "",
			foldout = true, foldoutText = new string[] { "Scene Changer", "Target and position of the scene changer in the scene.", "" })]
		public SceneConnectionSceneChanger[] sceneChanger = new SceneConnectionSceneChanger[0];

		public SceneConnection()
		{ }

		public SceneConnection(string sceneName, SceneConnectionSceneChanger[] sceneChanger)
		{
			this.sceneName = sceneName;
			// Keeps the passed array reference as is; it is not copied.
			this.sceneChanger = sceneChanger;
		}
	}

	/// <summary>
	/// Scene changer data of a scene connection.
	/// </summary>
	public class SceneConnectionSceneChanger : BaseData
	{
		[ORKEditorHelp("Position", "The scene changer's position in the scene.", "")]
		public Vector3 position = Vector3.zero;
		[ORKEditorArray(false, "Add Scene Target", "Adds scene target.", "", "Remove", "Removes this scene target.", "",
			foldout = true, foldoutText = new string[] { "Scene Target", "Target scene and spawn ID.", "" })]
		public SceneTarget[] target = new SceneTarget[0];
		[ORKEditorInfo("Variable Conditions", "The variable conditions when this scene changer is available.\n" +
			"Please note that object variables are not supported and will be treated as if no variable conditions are defined.", "", endFoldout = true)]
		public VariableCondition variableCondition = new VariableCondition();
		[ORKEditorInfo("Quest Conditions", "The quest conditions when this scene changer is available.", "", endFoldout = true)]
		public QuestCondition questCondition = new QuestCondition();

		public SceneConnectionSceneChanger()
		{ }

		/*
		 * constructor
		 */
		public SceneConnectionSceneChanger(SceneChanger sc)
		{
			this.position = sc.transform.position;
			// Each target is a new SceneTarget filled from the source target's data, so no target
			// instance is shared with the component.
			this.target = new SceneTarget[sc.target.Length];
			for (int n = 0; n < this.target.Length; n++)
			{
				this.target[n] = new SceneTarget();
				this.target[n].SetData(sc.target[n].GetData());
			}
			this.variableCondition = new VariableCondition();
			// When the scene changer checks object variables, the variable condition stays a new,
			// empty one.
			if (!sc.checkObjectVariables)
			{
				this.variableCondition.SetData(sc.variableCondition.GetData());
			}
			this.questCondition = new QuestCondition();
			this.questCondition.SetData(sc.questCondition.GetData());
		}

		/// <summary>
		/// Returns true at the first target whose scene name equals targetScene; names collected
		/// before that match stay in scenes. Otherwise it appends every target scene not yet
		/// listed, so the list never gains duplicates. scenes must not be null.
		/// </summary>
		public bool CheckTargets(string targetScene, ref List<string> scenes)
		{
			for (int n = 0; n < this.target.Length; n++)
			{
				string name = this.target[n].GetSceneName();
				if (name == targetScene)
				{
					return true;
				}
				if (!scenes.Contains(name))
				{
					scenes.Add(name);
				}
			}
			return false;
		}
	}
}
