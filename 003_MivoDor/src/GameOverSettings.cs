using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// What happens at game over: when it is detected automatically, the scene that is loaded and
	/// the choice that follows.
	/// </summary>
	public class GameOverSettings : BaseData
	{
		[ORKEditorHelp("Auto Game Over (Field)", "Game over is checked automatically in the field " +
			"when a player group member dies.", "")]
		[ORKEditorInfo("Game Over Settings", "Define when and how game over is handled.", "")]
		public bool fieldAuto = true;

		[ORKEditorHelp("Whole Battle Group Dead", "Game over happens when the whole battle group is dead.\n" +
			"If disabled, game over happens when the leader is dead.", "")]
		[ORKEditorLayout("fieldAuto", true, endCheckGroup=true)]
		public bool autoGroupDead = true;

		[ORKEditorHelp("Game Over Scene", "The name of the scene that is loaded at game over.\n" +
			"Leave empty to stay in the current scene.", "")]
		[ORKEditorInfo(separator=true, expandWidth=true)]
		public string sceneName = "";

		[ORKEditorHelp("Wait Time (s)", "The time in seconds before the game over choice is shown " +
			"or the main menu scene is loaded.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float waitTime = 1;

		[ORKEditorHelp("Show Choice", "The main menu choice is shown after the wait time.", "")]
		public bool showChoice = true;

		[ORKEditorHelp("Load Main Menu Scene", "The main menu scene is loaded after the wait time, " +
			"if no choice is shown.", "")]
		[ORKEditorLayout("showChoice", false, endCheckGroup=true)]
		[ORKEditorInfo(endFoldout=true)]
		public bool loadMainMenuScene = true;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public GameOverSettings()
		{
		}

		/// <summary>
		/// Loads the game over scene (if any) and calls the game over choice.
		/// </summary>
		public void LoadScene()
		{
			if(this.sceneName != "")
			{
				SceneChanger changer = new GameObject("_GameOverSceneChanger").AddComponent<SceneChanger>();
				changer.target = new SceneTarget[] { new SceneTarget(this.sceneName, -1) };
				changer.StartEvent(null);
			}
			ORK.Game.CallGameOverChoice();
		}

		/// <summary>
		/// Shows the game over choice: the main menu's choice.
		/// </summary>
		public void Show()
		{
			ORK.Game.Running = false;
			ORK.MainMenu.menu.Show();
		}
	}
}
