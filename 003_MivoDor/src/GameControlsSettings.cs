using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The game controls: player and camera controls, interaction, pausing, member switching and
	/// the keys of the battle menu.
	/// </summary>
	public class GameControlsSettings : BaseSettings
	{
		/// <summary>
		/// The player control.
		/// </summary>
		public PlayerControlSettings playerControl = new PlayerControlSettings();

		/// <summary>
		/// The camera control.
		/// </summary>
		public CameraControlSettings cameraControl = new CameraControlSettings();

		/// <summary>
		/// The interaction settings.
		/// </summary>
		public InteractionSettings interaction = new InteractionSettings();

		// pause
		/// <summary>
		/// The input key that pauses and unpauses the game.
		/// </summary>
		[ORKEditorHelp("Pause Key", "Select the input key that pauses and unpauses the game.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int pauseKey = -1;

		/// <summary>
		/// The game time is paused while the game is paused.
		/// </summary>
		[ORKEditorHelp("Pause Time", "The game time is paused while the game is paused.", "")]
		public bool pauseTime = true;

		/// <summary>
		/// The game is frozen (time scale 0) while paused.
		/// </summary>
		[ORKEditorHelp("Freeze Pause", "The game is frozen (time scale 0) while paused.", "")]
		public bool freezePause = false;

		// battle menu
		/// <summary>
		/// The input key that raises the level of the selected ability in the battle menu.
		/// </summary>
		[ORKEditorHelp("Ability Level + Key", "Select the input key that raises the used ability level in the battle menu.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int abilityPlusKey = -1;

		/// <summary>
		/// The input key that lowers the level of the selected ability in the battle menu.
		/// </summary>
		[ORKEditorHelp("Ability Level - Key", "Select the input key that lowers the used ability level in the battle menu.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int abilityMinusKey = -1;

		// member switch
		/// <summary>
		/// The player can switch to other members of the group.
		/// </summary>
		[ORKEditorHelp("Switch Player", "The player can switch to the next or previous member of the group.", "")]
		[ORKEditorInfo("Member Switch Settings", "Define how the player switches between group members.", "")]
		public bool switchPlayer = false;

		/// <summary>
		/// The input key switching to the next member.
		/// </summary>
		[ORKEditorHelp("Next Member Key", "Select the input key that switches to the next member.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int memberPlusKey = -1;

		/// <summary>
		/// The input key switching to the previous member.
		/// </summary>
		[ORKEditorHelp("Previous Member Key", "Select the input key that switches to the previous member.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int memberMinusKey = -1;

		/// <summary>
		/// Only members of the battle group are switched to.
		/// </summary>
		[ORKEditorHelp("Only Battle Group", "Only members of the battle group are switched to.", "")]
		public bool switchOnlyBattle = true;

		/// <summary>
		/// Dead members aren't switched to.
		/// </summary>
		[ORKEditorHelp("Not Dead", "Dead members aren't switched to.", "")]
		public bool switchNotDead = true;

		/// <summary>
		/// Members can be switched outside of battles.
		/// </summary>
		[ORKEditorHelp("In Field", "Members can be switched outside of battles.", "")]
		public bool switchField = true;

		/// <summary>
		/// Members can be switched in turn based battles.
		/// </summary>
		[ORKEditorHelp("In Turn Based", "Members can be switched in turn based battles.", "")]
		public bool switchTurnBased = false;

		/// <summary>
		/// Members can be switched in active time battles.
		/// </summary>
		[ORKEditorHelp("In Active Time", "Members can be switched in active time battles.", "")]
		public bool switchActiveTime = false;

		/// <summary>
		/// Members can be switched in real time battles.
		/// </summary>
		[ORKEditorHelp("In Real Time", "Members can be switched in real time battles.", "")]
		public bool switchRealTime = true;

		/// <summary>
		/// Members can be switched in phase battles.
		/// </summary>
		[ORKEditorHelp("In Phase", "Members can be switched in phase battles.", "")]
		public bool switchPhase = false;

		/// <summary>
		/// The member keys switch the battle menu's user.
		/// </summary>
		[ORKEditorHelp("Switch Battle Menu User", "The member keys switch between the open battle menus.", "")]
		[ORKEditorInfo(separator = true)]
		public bool switchMenuUser = false;

		/// <summary>
		/// Battle menus are switched in active time battles.
		/// </summary>
		[ORKEditorHelp("Menu In Active Time", "Battle menus are switched in active time battles.", "")]
		[ORKEditorLayout("switchMenuUser", true)]
		public bool switchMenuActiveTime = true;

		/// <summary>
		/// Battle menus are switched in real time battles.
		/// </summary>
		[ORKEditorHelp("Menu In Real Time", "Battle menus are switched in real time battles.", "")]
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool switchMenuRealTime = true;

		// click
		/// <summary>
		/// The time in seconds between two clicks of a double click.
		/// </summary>
		[ORKEditorHelp("Double Click Time (s)", "The time in seconds between two clicks of a double click.", "")]
		[ORKEditorInfo("Click Settings", "Define click timeouts.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float clickTimeout = 0.5f;

		/// <summary>
		/// The time in seconds between repeated cursor inputs.
		/// </summary>
		[ORKEditorHelp("Cursor Timeout (s)", "The time in seconds between repeated cursor inputs.", "")]
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLimit(0.0f, false)]
		public float cursorTimeout = 0.2f;


		/// <summary>
		/// Creates the settings with the project's data.
		/// </summary>
		/// <param name="project">The project.</param>
		public GameControlsSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "gameControls"; }
		}

		/// <summary>
		/// Adds the player control to a new player and makes the player the camera's target.
		/// </summary>
		/// <param name="player">The player's game object.</param>
		public void AddPlayerComponents(GameObject player)
		{
			this.playerControl.AddControlComponent(player);
			if(ORK.Game.Camera != null)
			{
				this.cameraControl.AddCameraControl(ORK.Game.Camera.gameObject);
			}
		}

		/// <summary>
		/// Removes the player control from the former player.
		/// </summary>
		/// <param name="player">The former player's game object.</param>
		public void RemovePlayerComponents(GameObject player)
		{
			this.playerControl.RemoveControlComponent(player);
		}
	}
}
