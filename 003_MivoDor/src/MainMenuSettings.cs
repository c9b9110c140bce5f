/*
 * Stores the main menu setup: the scene that shows it, how that scene loads and fades, whether and
 * after what delay the menu appears, its choices, and how a new game starts (scene, music, start
 * group, start event). C# runs every field initializer before the constructor body, so the
 * defaults below are set first and the LoadProject call then replaces them with the project's
 * data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MivoDor
{
	/// <summary>
	/// Main menu settings: the main menu scene, the main menu choice and what a new game does.
	/// </summary>
	public class MainMenuSettings : BaseSettings
	{
		[ORKEditorHelp("Main Menu Scene", "The name of the scene the main menu is shown in.\n" +
			"Leave empty to not load a scene.", "")]
		[ORKEditorInfo("Main Menu Scene", "The scene of the main menu.", "", expandWidth = true)]
		public string mainMenuScene = "";

		/// <summary>
		/// Single unloads the scenes already open; Additive keeps them and adds the menu scene.
		/// </summary>
		[ORKEditorHelp("Load Scene Mode", "Select how the main menu scene is loaded.", "")]
		public LoadSceneMode mainMenuLoadSceneMode = LoadSceneMode.Single;

		[ORKEditorHelp("Load Async", "The main menu scene is loaded asynchronously.", "")]
		public bool mainMenuLoadAsync = false;

		[ORKEditorHelp("Use Fade Out", "The screen fades out before loading the main menu scene.", "")]
		public bool mmUseFadeOut = true;

		[ORKEditorLayout("mmUseFadeOut", true, endCheckGroup = true, autoInit = true)]
		public FadeColorSettings mmFadeOut = new FadeColorSettings(0.5f, 0.0f, 1.0f);

		[ORKEditorHelp("Use Fade In", "The screen fades in after loading the main menu scene.", "")]
		public bool mmUseFadeIn = true;

		[ORKEditorLayout("mmUseFadeIn", true, endCheckGroup = true, autoInit = true)]
		public FadeColorSettings mmFadeIn = new FadeColorSettings(0.5f, 1.0f, 0.0f);

		[ORKEditorHelp("Auto Call", "The main menu is shown when the main menu scene is loaded.", "")]
		[ORKEditorInfo(separator = true)]
		public bool autoCall = true;

		[ORKEditorHelp("Wait Time (s)", "The time in seconds before the main menu is shown.", "")]
		[ORKEditorLayout("autoCall", true, endCheckGroup = true)]
		public float waitTime = 0;

		/// <summary>
		/// Created when this object is built. Its title initializer sizes an array by
		/// ORK.Languages.Count, so the language settings must exist before this object is
		/// constructed.
		/// </summary>
		[ORKEditorInfo("Main Menu", "The choices of the main menu.", "", endFoldout = true)]
		public MainMenuChoice menu = new MainMenuChoice();

		[ORKEditorHelp("New Game Scene", "The name of the scene a new game starts in.", "")]
		[ORKEditorInfo("New Game", "What happens when a new game is started.", "", expandWidth = true)]
		public string newGameScene = "";

		[ORKEditorHelp("Stop Music", "The music is stopped when a new game starts.", "")]
		public bool newGameStopMusic = true;

		[ORKEditorHelp("Set Start Group", "A combatant group joins the player group at the start of a new game.", "")]
		public bool setStartGroup = true;

		[ORKEditorHelp("Start Group", "Select the combatant group joining the player group.", "")]
		[ORKEditorInfo(ORKDataType.CombatantGroups)]
		[ORKEditorLayout("setStartGroup", true, endCheckGroup = true)]
		public int startGroupID = 0;

		/// <summary>
		/// A new AssetSource is created for each settings object, so two settings objects never
		/// share one.
		/// </summary>
		[ORKEditorHelp("Start Event", "The game event started when a new game starts.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public AssetSource<ORKGameEvent> startEvent = new AssetSource<ORKGameEvent>();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.MainMenuSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public MainMenuSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				// Like the other settings classes ("items", "logs", "loot"), this class returns
				// its own distinct FILENAME string.
				return "mainMenu";
			}
		}
	}
}
