/*
 * Holds the project's general settings as public fields whose editor attributes group them into
 * foldouts, where ORKEditorLayout shows a field only while a controlling flag has the given value.
 * The constructor fills the fields from a project asset through LoadProject, and FILENAME supplies
 * the fixed name "gameSettings". Nested objects such as the player group, game over, bestiary and
 * statistic settings start as fresh instances, so they are non-null before loading. CheckRandom
 * draws a value between the two random range fields to decide chance checks.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The general game settings: GUI screen and scaling, random ranges, player group, area
	/// notifications, game over, initial variables, statistics and the access handler.
	/// </summary>
	public class GameSettings : BaseSettings
	{
		// project
		[ORKEditorHelp("Encrypt Data", "The project data is encrypted when saved.", "")]
		[ORKEditorInfo("Project Settings", "General project settings.", "", endFoldout=true)]
		public bool encryptData = false;

		// GUI
		[ORKEditorHelp("Default Screen Size", "The screen size the GUI is set up for (width x, height y).\n" +
			"The GUI is scaled to other screen sizes using the GUI scale mode.", "")]
		[ORKEditorInfo("GUI Settings", "Define the default screen size and how the GUI is fitted to the screen.", "")]
		public Vector2 defaultScreen = new Vector2(1280, 720);

		/// <summary>
		/// Each Vector4 component is one screen border, so the zero default adds no padding on any
		/// side.
		/// </summary>
		[ORKEditorHelp("GUI Padding", "The padding added to the GUI at the borders of the screen - " +
			"left (x), top (y), right (z) and bottom (w).", "")]
		public Vector4 guiPadding = Vector4.zero;

		[ORKEditorHelp("GUI Scale Mode", "Select how the GUI is changed to match different screen sizes:\n" +
			"- Stretch To Fill: Stretched to fill the screen.\n" +
			"- Scale And Crop: Scaled to the bigger side of the screen.\n" +
			"- Scale To Fit: Scaled to the smaller side of the screen.\n" +
			"- No Scale: Not scaled.", "")]
		public GUIScaleMode guiScaleMode = GUIScaleMode.StretchToFill;

		/// <summary>
		/// endFoldout closes the GUI Settings foldout opened on defaultScreen, so the anchor is the
		/// last field of that group.
		/// </summary>
		[ORKEditorHelp("GUI Anchor", "The anchor of the GUI when scaling for different screen sizes.", "")]
		[ORKEditorInfo(endFoldout=true)]
		public TextAnchor guiAnchor = TextAnchor.UpperLeft;

		// random
		[ORKEditorHelp("Minimum Random Range", "The lowest value of random chance checks.", "")]
		[ORKEditorInfo("Random Chance Settings", "The range random chances are checked in, " +
			"e.g. 0 to 100 for percent.", "")]
		public float minRandomRange = 0;

		/// <summary>
		/// Together with minRandomRange this sets the range that CheckRandom draws from; the
		/// defaults 0 to 100 make every chance a percentage.
		/// </summary>
		[ORKEditorHelp("Maximum Random Range", "The highest value of random chance checks.", "")]
		[ORKEditorInfo(endFoldout=true)]
		public float maxRandomRange = 100;

		// movement
		[ORKEditorHelp("Horizontal Plane", "The plane that is used as the horizontal plane for movement " +
			"and distance checks.", "")]
		[ORKEditorInfo("Movement Settings", "Movement related settings.", "", endFoldout=true)]
		public HorizontalPlaneType horizontalPlane = HorizontalPlaneType.XZ;

		// player group
		[ORKEditorInfo("Player Group Settings", "Settings for the player group.", "", endFoldout=true)]
		public PlayerGroupSettings playerGroup = new PlayerGroupSettings();

		// areas
		[ORKEditorHelp("Show Areas Once", "An area's notification is only shown the first time it's entered.", "")]
		[ORKEditorInfo("Area Notification Settings", "Notifications shown when entering areas.", "")]
		public bool showAreasOnce = false;

		[ORKEditorHelp("Queue Notifications", "Area notifications are queued instead of replacing each other.", "")]
		public bool queueAreaNotifications = false;

		[ORKEditorHelp("Close On Scene Change", "Area notifications are closed when the scene changes.", "")]
		public bool closeAreaNotificationSceneChange = true;

		[ORKEditorInfo(labelText="Area Notification")]
		public AreaNotificationLayout areaNotificationLayout = new AreaNotificationLayout();

		/// <summary>
		/// The separator starts a second part of the area notification foldout, after the normal
		/// layout.
		/// </summary>
		[ORKEditorHelp("Use New Area Notification", "A different notification is shown the first time an area is entered.", "")]
		[ORKEditorInfo(separator=true)]
		public bool useNewAreaNotification = false;

		/// <summary>
		/// Shown in the editor only while useNewAreaNotification is true; endCheckGroup closes that
		/// condition, and endFoldout closes the area notification foldout.
		/// </summary>
		[ORKEditorInfo(labelText="New Area Notification", endFoldout=true)]
		[ORKEditorLayout("useNewAreaNotification", true, endCheckGroup=true)]
		public AreaNotificationLayout newAreaNotificationLayout = new AreaNotificationLayout();

		// game over
		public GameOverSettings gameOver = new GameOverSettings();

		// variables
		[ORKEditorInfo("Initial Game Variables", "Game variables set when a new game starts.", "", endFoldout=true)]
		public VariableSetter initialVariables = new VariableSetter();

		// bestiary
		[ORKEditorInfo("Bestiary Settings", "Settings for the bestiary.", "", endFoldout=true)]
		public BestiarySettings bestiary = new BestiarySettings();

		// assets
		public AssetSettings assetSettings = new AssetSettings();

		// statistic
		[ORKEditorInfo(hide=true)]
		public GameStatistic statistic = new GameStatistic();

		// access
		[ORKEditorInfo(hide=true)]
		public AccessHandler accessHandler = new AccessHandler();

		/// <summary>
		/// Creates the game settings with the project's data.
		/// </summary>
		/// <param name="project">The project.</param>
		public GameSettings(ORKProjectAsset project)
		{
			// Field initializers run before this constructor body, so any value that LoadProject
			// sets replaces the default written above.
			this.LoadProject(project);
		}

		/// <summary>
		/// The file name of the game settings.
		/// </summary>
		public override string FILENAME
		{
			get { return "gameSettings"; }
		}

		/// <summary>
		/// Checks a random chance against the random range.
		/// </summary>
		/// <returns><c>true</c> if the chance was met.</returns>
		/// <param name="chance">The chance, within the random range.</param>
		public bool CheckRandom(float chance)
		{
			// Unity's float Random.Range draws a value that can equal either end of the range.
			// With the range 0 to 100 and a chance of 25, a draw of 24.7 passes and a draw of 60.2
			// fails, so about a quarter of checks pass. A chance of at least the maximum always
			// passes, and a chance below the minimum never does.
			return Random.Range(this.minRandomRange, this.maxRandomRange) <= chance;
		}
	}
}
